/*
 * Copies one indexed curve of a LinkedCurves source into a new Curve with the source's step and
 * range, one value per source depth.
 */
using System;

namespace melteNor.HE2.IO
{
    public class LinkedCurvesAdapter
    {
        private LinkedCurves _source;

        public LinkedCurvesAdapter(LinkedCurves source)
        {
            _source = source;
        }

        public HE2.Data.Curve CreateCurve(string name, int index)
        {
            // Indices outside 0..CurveCount-1 are rejected before any curve is created.
            if ((index < 0) || (index >= _source.CurveCount))
                throw new Exception("Index out of range");

            HE2.Data.Curve curve = new HE2.Data.Curve(name, _source.Step, _source.Range);

            foreach (double depth in _source.GetDepths())
            {
                curve.Data.SetValue(depth, _source[index, depth], false);
            }

            return curve;
        }
    }
}
