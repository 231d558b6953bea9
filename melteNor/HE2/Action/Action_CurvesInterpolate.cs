/*
 * Runs the smoothing dialog on the selected curves with a live preview, in the same way as the
 * recalculation action. Each ValueChanged event passes the array from CurveList.GetCopy of
 * frm.Curves to Interpolate and makes that array the selection. OK interpolates frm.Curves itself
 * and stores it, while cancel stores frm.Curves back and replaces the last preview. Only OK
 * returns true.
 */
using System;
using System.Windows.Forms;
using melteNor.HE2.Data;

namespace melteNor.HE2.Action
{
    sealed class Action_CurvesInterpolate : ActionBase
    {
        public Action_CurvesInterpolate()
            : base("Curves.Interpolate", "Сглаживание", null, true)
        {

        }

        /// <summary>
        /// Requires selected curves and Edit mode.
        /// </summary>
        public override bool Enabled { get { return HEdit2.Selected.HasCurves && HEdit2.Mode == HeMode.Edit; } }

        protected override bool DoExecute()
        {
            using (HE2.Forms.InterpolateForm frm = new HE2.Forms.InterpolateForm())
            {
                Data.Curve[] curves = HEdit2.Selected.Curves;
                frm.Curves = curves;
                frm.Range = HEdit2.Selected.Depth;
                frm.ValueChanged += new EventHandler(DoValue_Changed);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    frm.Interpolate(frm.Curves);
                    HEdit2.Selected.Curves = frm.Curves;
                    return true;
                }
                HEdit2.Selected.Curves = frm.Curves;
                return false;
            }
        }

        private void DoValue_Changed(object sender, EventArgs e)
        {

            HE2.Forms.InterpolateForm frm = sender as HE2.Forms.InterpolateForm;
            if (frm == null) return;
            Data.Curve[] curves = melteNor.HE2.Data.CurveList.GetCopy(frm.Curves);
            frm.Interpolate(curves);
            HEdit2.Selected.Curves = curves;
        }
    }
}
