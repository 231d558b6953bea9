using System.Collections.Generic;
using System.Drawing;

namespace melteNor.HE2.UI
{
    /// <summary>
    /// Цветной интервал глубин.
    /// </summary>
    internal class ColorRange
    {
        public Range Range;
        public Color Color;

        public ColorRange(Range r, Color c)
        {
            Range = r;
            Color = c;
        }
    }

    /// <summary>
    /// Цветные полосы по глубине, сведенные в один слой: полосы не перекрываются, покрывают весь
    /// базовый интервал и идут сверху вниз. Каждый добавленный интервал ложится поверх прежних и
    /// обрезается по базовому; пустой или лежащий вне базового интервал не добавляет ничего.
    /// </summary>
    internal class ColorRanges
    {
        private Range _base;
        private List<ColorRange> _list = new List<ColorRange>();

        public ColorRanges(Range r, Color c)
        {
            _base = r;
            if (!r.IsNull)
                _list.Add(new ColorRange(r, c));
        }

        public void Add(Range r, Color c)
        {
            r = r & _base;
            if (r.IsNull)
                return;

            List<ColorRange> res = new List<ColorRange>();
            foreach (ColorRange cr in _list)
            {
                if (!cr.Range.IsIntersect(r))
                {
                    res.Add(cr);
                    continue;
                }
                // The parts of an older band left outside the new one are kept.
                if (cr.Range.Min < r.Min)
                    res.Add(new ColorRange(new Range(cr.Range.Min, r.Min), cr.Color));
                if (cr.Range.Max > r.Max)
                    res.Add(new ColorRange(new Range(r.Max, cr.Range.Max), cr.Color));
            }
            res.Add(new ColorRange(r, c));
            res.Sort(delegate(ColorRange a, ColorRange b) { return a.Range.Min.CompareTo(b.Range.Min); });
            _list = res;
        }

        public ColorRange[] GetRanges()
        {
            return _list.ToArray();
        }
    }
}
