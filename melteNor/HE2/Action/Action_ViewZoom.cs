/*
 * Sets the displayed value axis of the selected curves in three ways: all curves on one common
 * scale, each curve name fitted to its own data, or the names tiled side by side. Every variant
 * measures the data through the shared GetOptimalValueRange helper. It then widens the result by a
 * margin, writes the new range and calls UpdateCurves so the view redraws. The actions are enabled
 * only in edit mode with curves selected.
 */
using System;
using melteNor.HE2.Data;

namespace melteNor.HE2.Action
{
    public abstract class Action_ViewZoom : ActionBase
    {
        public Action_ViewZoom(string name, string text) : base("View.Zoom." + name, text) { }
        public override bool Enabled { get { return HEdit2.Mode == HeMode.Edit && HEdit2.Selected.HasCurves; } }

        /// <summary>
        /// Uses the data's own minimum and maximum over its current range when GetExtends can find
        /// them; otherwise it falls back to the range the curve already shows. The step value it
        /// also returns is not used here.
        /// </summary>
        protected Range GetOptimalValueRange(Curve crv)
        {
            float vmin, vmax, vstep;
            if (crv.Data.GetExtends(crv.Data.Range, out vmin, out vmax, out vstep))
                return new Range(Convert.ToDouble(vmin), Convert.ToDouble(vmax));
            else
                return crv.ValueRange;
        }
    }

    public class Action_ViewZoomOneScale : Action_ViewZoom
    {
        public Action_ViewZoomOneScale() : base("OneScale", "Привести к одному масштабу") { }

        protected override bool DoExecute()
        {
            // Enabled guarantees at least one selected curve, so indexing the first element has a
            // curve to seed the union.
            Curve[] crvs = HEdit2.Selected.Curves;
            Range range = GetOptimalValueRange(crvs[0]);
            foreach (Curve crv in crvs)
                range |= GetOptimalValueRange(crv);
            // Adds a margin of a fifth of the size: a joint range of 0..50 is passed 10 to Expand.
            range = range.Expand(range.Size / 5);
            foreach (Curve crv in crvs)
                crv.ValueRange = range;
            HEdit2.Selected.UpdateCurves();
            return true;
        }
    }

    public class Action_ViewZoomAll : Action_ViewZoom
    {
        public Action_ViewZoomAll() : base("All", "Показать всё") { }

        protected override bool DoExecute()
        {
            string[] names = CurveList.GetUniqueNames(HEdit2.Selected.Curves);
            Range range;
            // Curves that share a name, compared without regard to case, get one range built from
            // all of them.
            foreach (string name in names)
            {
                range = Range.Null;
                foreach (Curve crv in HEdit2.Selected.Curves)
                {
                    if (String.Compare(crv.Name, name, true) == 0)
                    {
                        // The first matching curve seeds the range and later ones are unioned into
                        // it, rather than starting the union from Range.Null.
                        if (range.IsNull)
                            range = GetOptimalValueRange(crv);
                        else
                            range |= GetOptimalValueRange(crv);
                    }
                }
                HEdit2.Options.Curves[name].ValueRange = range.Expand(range.Size / 5);
            }
            HEdit2.Selected.UpdateCurves();
            return true;
        }
    }

    public class Action_ViewZoomTile : Action_ViewZoom
    {
        public Action_ViewZoomTile() : base("Tile", "Расположить слева направо") { }

        protected override bool DoExecute()
        {
            string[] names = CurveList.GetUniqueNames(HEdit2.Selected.Curves);
            int count = names.Length;
            if (count == 0)
                return false;
            // Gives each of the count names an axis count times wider than its data and shifts it
            // so the data falls in the n-th slice from the left.
            for (int n = 0; n < count; n++)
            {
                string name = names[n];
                Range range = Range.Null;
                foreach (Curve crv in HEdit2.Selected.Curves)
                {
                    if (String.Compare(crv.Name, name, true) == 0)
                    {
                        if (range.IsNull)
                            range = GetOptimalValueRange(crv);
                        else
                            range |= GetOptimalValueRange(crv);
                    }
                }
                // A small margin of a twentieth keeps neighbouring tiles from touching.
                range = range.Expand(range.Size / 20);
                double size = range.Size * count;
                // With count 3 and data 0..10, name 0 gets 0..30 (data in the left third), name 1
                // gets -10..20 (middle) and name 2 gets -20..10 (right).
                double dx = range.Min - range.Size * n;
                HEdit2.Options.Curves[name].ValueRange = new Range(dx, dx + size);
            }
            HEdit2.Selected.UpdateCurves();
            return true;
        }
    }
}
