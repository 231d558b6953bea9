/*
 * Provides tolerance-based comparison and small numeric helpers for float and double values and
 * for drawing points, sizes and rectangles. The composite Equals overloads compare field by field
 * through the scalar ones. GetFactor and Lerp map a value into a range and back out of it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;


namespace melteNor
{
    public static class Flt
    {
        /// <summary>
        /// The tolerance is strict: a difference exactly equal to precision counts as unequal, and
        /// any NaN makes the result false.
        /// </summary>
        public static bool Equals(float f1, float f2, float precision)
        {
            float delta = f1 - f2;
            return (delta < precision) && (delta > -precision);
        }

        // Выполняет сравнение двух чисел с плав. точкой двойной точн. с заданной точностью
        public static bool Equals(double f1, double f2, double precision)
        {
            double delta = f1 - f2;
            return (delta < precision) && (delta > -precision);
        }

        public static bool Equals(PointF p1, PointF p2, float precision)
        {
            return Equals(p1.X, p2.X, precision) && Equals(p1.Y, p2.Y, precision);
        }

        public static bool Equals(SizeF s1, SizeF s2, float precision)
        {
            return Equals(s1.Width, s2.Width, precision) && Equals(s1.Height, s2.Height, precision);
        }

        public static bool Equals(RectangleF r1, RectangleF r2, float precision)
        {
            return Equals(r1.X, r2.X, precision) && Equals(r1.Y, r2.Y, precision) &&
                   Equals(r1.Width, r2.Width, precision) && Equals(r1.Height, r2.Height, precision);
        }

        /// <summary>
        /// Arrays of different length are unequal; otherwise every pair must match within
        /// precision.
        /// </summary>
        public static bool Equals(float[] f1, float[] f2, float precision)
        {
            if (f1.Length != f2.Length)
                return false;
            for (int i = 0; i < f1.Length; i++)
                if (!Equals(f1[i], f2[i], precision))
                    return false;
            return true;
        }

        // округление значения с точностью до целого, кратного precision
        public static float RoundTo(float val, float precision)
        {
            // Convert.ToInt32 rounds halves to even. For example, RoundTo(7.3, 0.5) turns 14.6
            // into 15, giving 7.5. A quotient outside Int32, as with precision 0, throws
            // OverflowException.
            return Convert.ToInt32(val / precision) * precision;
        }

        public static double RoundTo(double val, double precision)
        {
            return Convert.ToInt32(val / precision) * precision;
        }

        public static PointF RoundTo(PointF point, float precision)
        {
            return new PointF(RoundTo(point.X, precision), RoundTo(point.Y, precision));
        }

        public static int Sum(IEnumerable<int> values)
        {
            int sum = 0;
            foreach (int x in values)
                sum += x;
            return sum;
        }

        /// <summary>
        /// Adds value once to each dimension, not to each side: (10, 4) with 2 gives (12, 6).
        /// </summary>
        public static SizeF Inflate(SizeF size, float value)
        {
            return new SizeF(size.Width + value, size.Height + value);
        }

        /// <summary>
        /// Inverse of Lerp: (10, 20, 15) gives 0.5, and since the result is not clamped, 25 gives
        /// 1.5. A range narrower than 0.001 yields 0 instead of dividing by almost zero.
        /// </summary>
        public static float GetFactor(float min, float max, float val)
        {
            if (Equals(min, max, 0.001))
                return 0;
            return (val - min) / (max - min);
        }

        public static double GetFactor(double min, double max, double val)
        {
            if (Equals(min, max, 0.001))
                return 0;
            return (val - min) / (max - min);
        }

        /// <summary>
        /// Lerp(10, 20, 0.5) gives 15; factors outside 0..1 extrapolate.
        /// </summary>
        public static float Lerp(float min, float max, float factor)
        {
            return min + ((max - min) * factor);
        }

        public static double Lerp(double min, double max, double factor)
        {
            return min + (max - min) * factor;
        }
    }
}
