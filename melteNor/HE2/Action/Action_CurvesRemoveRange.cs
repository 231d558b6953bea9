/*
 * Cuts the selected depth interval out of every selected curve, and only in Edit mode. A null
 * range ends the action before any confirmation is shown. On Yes each curve's data drops the
 * range, and UpdateCurvesData runs once after the loop rather than once per curve.
 */
using System;
using System.Windows.Forms;
using melteNor.HE2.Data;

namespace melteNor.HE2.Action
{
    sealed class Action_CurvesRemoveRange : ActionBase
    {
        public Action_CurvesRemoveRange()
            : base("Curves.RemoveRange", "Удалить интервал", Edit_Icons.Edit_Remove)
        { }

        public override bool Enabled { get { return HEdit2.Selected.HasCurves && HEdit2.Mode == HeMode.Edit; } }
        
        protected override bool DoExecute()
        {
            melteNor.Range range = HEdit2.Selected.Depth;
            if (range.IsNull)
                return false;
            if (MessageBox.Show("Удалить выбранный интервал?", "Удаление", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                foreach (Data.Curve curve in HEdit2.Selected.Curves)
                    curve.Data.RemoveRange(range);

                HEdit2.Selected.UpdateCurvesData();
                return true;
            }
            return false;
        }
    }
}
