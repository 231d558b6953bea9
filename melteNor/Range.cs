/*
 * Value type for a closed numeric interval with an empty state. Any range whose Min is above its
 * Max, or that has a NaN bound, is null, and every containment or overlap query treats it as
 * holding nothing. Add and the | operators grow a range to cover values, & intersects two ranges,
 * and equality works within 1E-5.
 */
using System;

namespace melteNor
{
    public struct Range
    {
        private const double precision = 1E-5;

        public double Min, Max;

        /// <summary>
        /// (0, -1) is the canonical empty range; Add on it takes the first value as both bounds.
        /// </summary>
        public static Range Null { get { return new Range(0, -1); } }

        public double Size { get { return Max - Min; } }

        public Range(double begin, double end)
        {
           Min = begin;
           Max = end;
        }

        public override string ToString()
        {
            if (IsNull)
                return "...";
            return Str.ToString(Min) + " - " + Str.ToString(Max);
        }

        public string ToString(int round)
        {
            if (IsNull)
                return "...";
            return Str.ToString(Min, round) + " - " + Str.ToString(Max, round);
        }


        public bool IsNull
        {
            get
            {
                if (Double.IsNaN(Min) || Double.IsNaN(Max))
                    return true;
                return Min > Max;
            }
        }

        /// <summary>
        /// Overlap is strict, so touching ranges such as [0, 1] and [1, 2] do not intersect, and
        /// their &amp; is Null.
        /// </summary>
        public bool IsIntersect(Range range)
        {
            if (IsNull || range.IsNull)
                return false;
            return (range.Min < this.Max) && (range.Max > this.Min);
        }

        public bool Contains(double value)
        {
            if (IsNull)
                return false;
            return value >= Min && value <= Max;
        }

        public bool Contains(Range range)
        {
            if (IsNull || range.IsNull)
                return false;
            return Min <= range.Min && Max >= range.Max;
        }

        /// <summary>
        /// Widens each side by value; a negative value shrinks the range and can make it null.
        /// </summary>
        public Range Expand(double value)
        {
            if (IsNull)
                return Null;
            return new Range(Min - value, Max + value);
        }

        /// <summary>
        /// Mutates in place. Because Range is a struct, calling this on a copy, such as a value
        /// returned by a property getter, leaves the original unchanged.
        /// </summary>
        public void Add(double value)
        {
            if (IsNull)
            {
                Min = value;
                Max = value;
                return;
            }
            if (value < Min)
                Min = value;
            else if (value > Max)
                Max = value;
        }

        /// <summary>
        /// Adding both bounds of r gives the union, e.g. [1, 2] plus [5, 7] becomes [1, 7].
        /// </summary>
        public void Add(Range r)
        {
            if (r.IsNull)
                return;
            Add(r.Min);
            Add(r.Max);
        }

        /// <summary>
        /// Any two null ranges compare equal whatever their bounds, so (0, -1) equals (5, 2).
        /// </summary>
        public bool Equals(Range range)
        {
            if (IsNull && range.IsNull)
                return true;
            if (IsNull || range.IsNull)
                return false;
            double dmin = Math.Abs(Min - range.Min);
            double dmax = Math.Abs(Max - range.Max);
            return (dmin < precision) && (dmax < precision);
        }

        public override bool Equals(object o)
        {
            if (!(o is Range)) 
                return false;
            return Equals((Range)o);
        }

        /// <summary>
        /// Clamp(15) on [0, 10] gives 10. Clamp(Range) clamps each bound separately, so a range
        /// lying wholly outside collapses to one end.
        /// </summary>
        public double Clamp(double v)
        {
            if (v < Min)
                return Min;
            if (v > Max)
                return Max;
            return v;
        }

        public Range Clamp(Range r)
        {
            return new Range(Clamp(r.Min), Clamp(r.Max));
        }

        public double Lerp(double factor)
        {
            return Min + Size * factor;
        }

        public double Center
        {
            get { return Min + (Max - Min) / 2; }
        }

        /// <summary>
        /// A constant hash stays consistent with the tolerance-based Equals, where nearly equal
        /// ranges must hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        public static bool operator ==(Range r1, Range r2) // перегрузка операции ==
        {
            return r1.Equals(r2);
        }

        public static bool operator !=(Range r1, Range r2) // перегрузка операции !=
        {
            return !r1.Equals(r2);
        }

        public static Range operator |(Range r1, Range r2) // Объединение
        {
            if (r1.IsNull)
                return r2;
            if (r2.IsNull)
                return r1;
            return new Range(Math.Min(r1.Min, r2.Min), Math.Max(r1.Max, r2.Max));
        }

        /// <summary>
        /// Extends the range to include depth; a null range becomes the single point [depth,
        /// depth].
        /// </summary>
        public static Range operator |(Range range, double depth) // Объединение
        {
            if (range.IsNull)
                return new Range(depth, depth);
            return new Range(Math.Min(range.Min, depth), Math.Max(range.Max, depth));
        }

        public static Range operator &(Range r1, Range r2) // Пересечение
        {
            if (!r1.IsIntersect(r2))
                return Range.Null;
            return new Range(Math.Max(r1.Min, r2.Min), Math.Min(r1.Max, r2.Max));
        }

        public static Range operator +(Range r, double d)
        {
            return new Range(r.Min + d, r.Max + d);
        }

        public static Range operator -(Range r, double d)
        {
            return new Range(r.Min - d, r.Max - d);
        }
    }
}
