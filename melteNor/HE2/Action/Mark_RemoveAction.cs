/*
 * Deletes the marks that fall inside the selected depth interval from every selected curve, after
 * the user confirms. It does nothing without a selected interval or when the user declines, and
 * curves without marks are skipped.
 */
using System;
using melteNor.HE2.Data;

namespace melteNor.HE2.Action
{
    public sealed class Mark_RemoveAction : ActionBase
    {
        public Mark_RemoveAction() : base("Marks.Remove", "Удалить метки", null, true) { }

        public override bool Enabled { get { return HEdit2.Selected.HasCurves && HEdit2.Mode==HeMode.Edit; } }

        protected override bool DoExecute()
        {
            if (HEdit2.Selected.Depth.IsNull) return false;
            if (System.Windows.Forms.MessageBox.Show("Удвлить метки в выбранном интервале?", "Удаление", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                foreach (Curve crv in HEdit2.Selected.Curves)
                    if (crv.Marks != null) crv.Marks.RemoveRange(HEdit2.Selected.Depth);
                HEdit2.Selected.UpdateCurves();
                return true;
            }
            else
                return false;
        }
    }
}
