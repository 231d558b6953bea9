/*
 * Opens the recalculation dialog for the selected curves and previews each setting change live.
 * Each ValueChanged event runs Calc on the array returned by CurveList.GetCopy for the form's
 * source curves and shows that array as the selection. OK runs Calc on the array read at the start
 * and stores it. Cancel stores that same array back over any preview. Only OK returns true.
 */
using System;
using System.Windows.Forms;
using melteNor.HE2.Data;

namespace melteNor.HE2.Action
{
    sealed class Action_CurvesCalc : ActionBase
    {
        public Action_CurvesCalc()
            : base("Curves.Calc", "Пересчитать", null, true)
        {

        }
        protected override bool DoExecute()
        {
            Data.Curve[] curves = HEdit2.Selected.Curves;

            using (HE2.Forms.CalcForm frm = new HE2.Forms.CalcForm())
            {
                frm.SourceCurves = curves;
                frm.Range = HEdit2.Selected.Depth;
                frm.ValueChanged += new EventHandler(FormValue_Changed);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    frm.Calc(curves);
                    HEdit2.Selected.Curves = curves;
                    return true;
                }
                HEdit2.Selected.Curves = curves;
                return false;
            }
        }

        private void FormValue_Changed(object sender, EventArgs e)
        {
            HE2.Forms.CalcForm frm = sender as HE2.Forms.CalcForm;
            if (frm == null) return;
            Curve[] newcurves = melteNor.HE2.Data.CurveList.GetCopy(frm.SourceCurves);
            frm.Calc(newcurves);
            HEdit2.Selected.Curves = newcurves;
        }

        /// <summary>
        /// Offered only when curves are selected and the editor is in Edit mode.
        /// </summary>
        public override bool Enabled { get { return HEdit2.Selected.HasCurves && HEdit2.Mode == HeMode.Edit; } }
    }
}
