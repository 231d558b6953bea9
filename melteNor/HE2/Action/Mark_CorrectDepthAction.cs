/*
 * Rescales the depth axis of each selected curve that has marks so that neighbouring marks end up
 * exactly the configured mark step apart. It first fills in missing marks, then builds a new data
 * set with evenly spaced marks. Each span between original marks is resampled into the matching
 * new span, and the parts before the first and after the last mark are stretched by the average
 * spacing factor. Errors are shown per curve, and the view is refreshed afterwards.
 */
using System;
using melteNor.HE2.Data;

namespace melteNor.HE2.Action
{
    public class Mark_CorrectDepthAction : ActionBase
    {
        public Mark_CorrectDepthAction() : base("Marks.CorrectDepth", "Скорректировать глубину", null, true) { }
        public override bool Enabled { get { return HEdit2.Selected.HasCurves && HEdit2.Mode==HeMode.Edit; } }

        protected override bool DoExecute()
        {
            int count = 0;
            foreach (Curve crv in HEdit2.Selected.Curves)
                if (TryCorrectDepth(crv)) count++;
            HEdit2.Selected.UpdateCurves();
            HEdit2.Selected.UpdateCurvesData();
            // Reports success when at least one curve was corrected.
            return count>0;
        }

        public static bool TryCorrectDepth(Curve crv)
        {
            if (crv.Marks == null) return false;
            try
            {
                CorrectDepth(crv.Marks);
                return true;
            }
            catch(Exception ex)
            {
                // The message names the curve and its data range, so the user can tell which curve
                // failed.
                System.Windows.Forms.MessageBox.Show(String.Format("{0} [{1}]\r\n{2}", crv.Name, crv.Data.Range, ex.Message));
                return false;
            }
        }
        public static void CorrectDepth(DepthMarks marks)
        {
            if (marks == null) return;
            // Checked before missing marks are filled in, since at least two marks are needed to
            // measure a spacing.
            if (marks.Count < 2)
                throw new Exception("Должно быть более одной метки");
            Mark_CreateMissingAction.CreateMissingMarks(marks);
            // The factor is taken after the fill, so it uses the completed mark count.
            double factor = GetMarkFactor(marks);
            CurveData data = new CurveData(marks.Curve.Step);
            data.CreateMarks();
            data.Marks.Cpm = marks.Cpm;
            data.Marks.Ly = marks.Ly;
            data.Range = new Range(marks.First, marks.Last);
            // Converts the mark step from depth units to samples: a step of 10 with a sample step
            // of 0.1 puts new marks 100 samples apart.
            int step = Convert.ToInt32(HEdit2.Options.Marks.Step / data.Step);
            for (int n = 0; n < marks.Count; n++)
                data.Marks.Add(n * step);
            for (int n = 1; n < marks.Count; n++)
                data.CopySmoothFrom(marks.Curve, new Range(marks.GetMark(n - 1), marks.GetMark(n)), new Range(data.Marks.GetMark(n - 1), data.Marks.GetMark(n)));
            Range r1 = new Range(marks.Curve.Range.Min, marks.First);
            double step1 = r1.Size * factor;
            // The part before the first mark is scaled by the same factor: with curve data
            // starting 5 units above the first mark and a factor of 0.95, it takes up 4.75 units
            // above the new first mark.
            data.CopySmoothFrom(marks.Curve, r1, new Range(data.Marks.First - step1, data.Marks.First));
            Range r2 = new Range(marks.Last, marks.Curve.Range.Max);
            double step2 = r2.Size * factor;
            data.CopySmoothFrom(marks.Curve, r2, new Range(data.Marks.Last, data.Marks.Last + step2));
            // Replaces the curve's data, and with it its marks, with the rebuilt set.
            marks.Curve.Assign(data);
        }
        public static double GetMarkFactor(DepthMarks marks)
        {
            if (marks == null) return 1;
            if (marks.Count < 2) return 1;
            double threadL = marks.Last - marks.First;
            double threadS = threadL / (marks.Count - 1);
            // Ratio of the configured step to the average mark spacing: marks at 100 and 130 with
            // 4 marks give a spacing of 10, so with a step of 10 the factor is 1.
            return HEdit2.Options.Marks.Step / threadS;
        }
    }
}
