/*
 * Drags a depth selection. The constructor fixes an anchor depth, and Drag builds the selected
 * range between that anchor and the pointer. Commit records the result through ActionList.Update.
 * Delete removes the selected curves' data over the selected interval.
 */
using System;
using System.Drawing;
using melteNor.HE2.Data;

namespace melteNor.HE2.UI
{
    /// <summary>
    /// Инструмент 'Перемещение'(внутренний)
    /// Перемещение выделения — границы выделения можно перемещать мышью.
    /// </summary>
    internal class SelectionMover : Selector
    {
        private double _start;

        public SelectionMover(CurveViewSurface s, double depth)
        {
            // Pressing near Min anchors Max, so only the grabbed edge moves, and pressing near Max
            // anchors Min. Pressing anywhere else starts a new selection at the press point and
            // clears the current one.
            if (s.DepthCatch(depth, HEdit2.Selected.Depth.Min))
                _start = HEdit2.Selected.Depth.Max;
            else if (s.DepthCatch(depth, HEdit2.Selected.Depth.Max))
                _start = HEdit2.Selected.Depth.Min;
            else
            {
                _start = depth;
                HEdit2.Selected.Depth = Range.Null;
            }

            _start = Math.Round(_start, HEdit2.Options.View.RoundDepth);
        }

        // ------------------------------------------------------------
        // Отслеживание выделения при его перетаскивании
        public override void Drag(CurveViewSurface s, Point pos)
        {
            var depth = s.Y2Depth(pos.Y);
            depth = Math.Round(depth, HEdit2.Options.View.RoundDepth);

            var range = new Range();
            if (depth > _start)
                range = new Range(_start, depth);
            else
                range = new Range(depth, _start);

            // A range no larger than DepthDensity becomes Range.Null. For example, with
            // DepthDensity 0.1, anchor 100.0 and pointer 100.1 give size 0.1, so nothing stays
            // selected.
            if (range.Size > s.DepthDensity)
                HEdit2.Selected.Depth = range;
            else
                HEdit2.Selected.Depth = Range.Null;
        }

        // ------------------------------------------------------------
        // Фиксация результатов манипуляций (для undo)
        public override Selector Commit()
        {
            ActionList.Update();
            return this;
        }

        // ------------------------------------------------------------
        // Заменить выделение на пустоту NaN
        public override void Delete()
        {
            if (HEdit2.Selected.Depth.IsNull)
                return;

            // The removal over every selected curve is wrapped in one full undo step.
            HEdit2.Undo.CreateFullUndo("Удаление интервала");
            foreach (var c in HEdit2.Selected.Curves)
            {
                c.Data.RemoveRange(HEdit2.Selected.Depth);
            }
            HEdit2.Undo.Commit();

            base.Delete();
        }
    }
}
