/*
 * Inserts evenly spaced marks where the gap between two neighbouring marks spans several mark
 * steps. Before that it removes marks that crowd together. Each gap must be a whole number of
 * steps within the allowed percentage error, or an exception stops the process. The new sample
 * indices are collected first and added to the marks only once every gap has passed the check.
 */
using System;
using System.Collections.Generic;
using melteNor.HE2.Data;

namespace melteNor.HE2.Action
{
    public class Mark_CreateMissingAction : ActionBase
    {
        public Mark_CreateMissingAction() : base("Marks.CreateMissing", "Создать пропущенные", null, true) { }
        public override bool Enabled { get { return HEdit2.Selected.HasCurves && HEdit2.Mode==HeMode.Edit; } }

        protected override bool DoExecute()
        {
            foreach (Curve crv in HEdit2.Selected.Curves)
                if (crv.Marks != null) TryCreateMissingMarks(crv.Marks);
            HEdit2.Selected.UpdateCurves();
            return true;
        }

        public static bool TryCreateMissingMarks(DepthMarks marks)
        {
            try
            {
                CreateMissingMarks(marks);
                return true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return false;
            }
        }
        public static void CreateMissingMarks(DepthMarks marks)
        {
            if (marks == null) return;
            Mark_RemoveExAction.RemoveExMarks(marks);
            List<int> idxs = new List<int>();
            // StepError is a percentage: 5 gives a tolerance of 0.05.
            double dev = HEdit2.Options.Marks.StepError / 100;
            for (int n = 1; n < marks.Count; n++)
            {
                double d0 = marks.GetMark(n - 1);
                double d1 = marks.GetMark(n);
                double s = d1 - d0;
                // Convert.ToInt32 rounds to the nearest whole number, so a gap of 30.6 with a step
                // of 10 counts as 3 steps.
                int count = Convert.ToInt32(s / HEdit2.Options.Marks.Step);
                double step = s / count;
                // For 3 steps of 10 at 5 percent, the gap must lie between 28.5 and 31.5; 30.6
                // passes, and marks are added at 110.2 and 120.4 after a mark at 100.
                double min = count * HEdit2.Options.Marks.Step * (1 - dev);
                double max = count * HEdit2.Options.Marks.Step * (1 + dev);
                if (s < min || count == 0) throw new Exception("Расстояние между метками слишком мало");
                if (s > max) throw new Exception("Расстояние между метками слишком велико");
                // This adds count-1 marks per gap, so a gap of exactly one step adds nothing.
                for (int k = 1; k < count; k++)
                {
                    double d = d0 + k * step;
                    idxs.Add(marks.Curve.Depth2Idx(d));
                }
            }
            // Adding after the loop keeps the GetMark positions stable while gaps are read; if any
            // gap throws, no new marks are added, but the crowded marks are already gone.
            marks.Add(idxs);
        }
    }
}
