/*
 * Removes crowded marks: a mark whose next neighbour lies no more than the configured distance
 * deeper is dropped. The remaining sample indices are collected and then written back in one step.
 */
using System;
using System.Collections.Generic;
using melteNor.HE2.Data;

namespace melteNor.HE2.Action
{
    public class Mark_RemoveExAction : ActionBase
    {
        public Mark_RemoveExAction() : base("Marks.RemoveEx", "Удалить повторные метки", null, true) { }
        public override bool Enabled { get { return HEdit2.Selected.HasCurves && HEdit2.Mode==HeMode.Edit; } }

        protected override bool DoExecute()
        {
            foreach (Curve crv in HEdit2.Selected.Curves)
                RemoveExMarks(crv.Marks);
            HEdit2.Selected.UpdateCurves();
            return true;
        }

        public static bool RemoveExMarks(DepthMarks marks)
        {
            if (marks == null) return false;
            // All kept indices are collected before Clear, because IsExMark reads the marks that
            // are about to be cleared.
            List<int> idxs = new List<int>();
            // Of a close pair, the earlier mark is dropped and the later one kept: 100, 100.3 and
            // 110 with a limit of 0.5 keep 100.3 and 110, and a chain 100, 100.3, 100.6 keeps only
            // 100.6.
            for (int n = 0; n < marks.Count; n++)
                if (!IsExMark(marks, n))
                    idxs.Add(marks.GetIndex(n));
            marks.Clear();
            marks.Add(idxs);
            return true;
        }
        public static bool IsExMark(DepthMarks marks, int idx)
        {
            if (idx < 0) return false;
            // The last mark has no following neighbour, so it is always kept.
            if (idx >= marks.Count - 1) return false;
            double d0 = marks.GetMark(idx);
            double d1 = marks.GetMark(idx + 1);
            return d1 - d0 <= HEdit2.Options.Marks.Ex;
        }
    }
}
