/*
 * Holds several float curves sampled on one shared depth grid, defined by a start depth, a step
 * and a point count. Idx2Depth and Depth2Idx convert between depths and indexes, and values are
 * reached by curve together with either a row or a depth. Resizing the grid or changing the curve
 * count reallocates storage filled with NaN, so the sizes must be set before any values are
 * written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using melteNor;

namespace melteNor.HE2.IO
{
    public class LinkedCurves
    {
        private class Curve
        {
            public Curve(int count)
            {
                Count = count;
            }

            private float[] data;

            public float this[int idx]
            {
                get
                {
                    return data[idx];
                }
                set
                {
                    data[idx] = value;
                }
            }

            public int Count
            {
                get
                {
                    return data.Length;
                }
                set
                {
                    // Resizing discards the old values and refills the array with NaN.
                    data = new float[value];
                    for (int i = 0; i < data.Length; i++)
                    {
                        data[i] = float.NaN;
                    }
                }

            }
        }

        private List<Curve> _curves = new List<Curve>();

        private int _pointcount;//Количество точек в кривых

        public void CurveAdd()
        {
            // A new curve takes the current point count.
            _curves.Add(new Curve(PointCount));
        }

        public int CurveCount
        {
            get
            {
                return _curves.Count;
            }
            set
            {
                // Setting the count drops every existing curve along with its data.
                _curves.Clear();
                for (int i = 0; i < value; i++)
                {
                    _curves.Add(new Curve(PointCount));
                }

            }
        }

        public int PointCount
        {
            get
            {
                return _pointcount;
            }
            set
            {
                foreach (Curve crv in _curves)
                {
                    crv.Count = value;
                }
                _pointcount = value;
            }
        }

        private double _step;
        private double _base;

        public double MinDepth
        {
            get
            {
                return _base;
            }
            set
            {
                _base = value;
            }
        }

        public double Step
        {
            get
            {
                return _step;
            }
            set
            {
                _step = value;
            }
        }

        public double MaxDepth
        {
            get
            {
                // With PointCount 0 this returns one step below MinDepth.
                return Idx2Depth(PointCount - 1);
            }

        }

        public Range Range
        {
            get
            {
                return new Range(MinDepth, MaxDepth);
            }
            set
            {
                MinDepth = value.Min;
                // Uses the step already set, so Step must be assigned before Range; setting it
                // also clears every curve to NaN. Example: Range [1000, 1010] with step 0.5 gives
                // 21 points and MaxDepth 1010, because Convert.ToInt32 rounds the quotient to the
                // nearest whole number.
                PointCount = Convert.ToInt32(value.Size / _step) + 1;
            }
        }


        public IEnumerable<double> GetDepths()
        {
            // Depth is built up by repeated addition, so the 0.001 slack keeps the last grid depth
            // despite rounding drift.
            for (double ret = MinDepth; ret <= MaxDepth + 0.001; ret += Step)
            {
                yield return ret;
            }
        }


        /// <summary>
        /// Извлечение значения в строке row для кривой crv
        /// </summary>
        public float this[int crv, int row]
        {
            get
            {
                return _curves[crv][row];
            }
            set
            {
                _curves[crv][row] = value;
            }
        }

        /// <summary>
        /// Извлечение значения для кривой crv на глубине depth
        /// </summary>
        public float this[int crv, double depth]
        {
            // An int second argument binds to the row indexer instead; pass a double such as 5.0
            // to index by depth.
            get
            {
                return _curves[crv][Depth2Idx(depth)];
            }
            set
            {
                _curves[crv][Depth2Idx(depth)] = value;
            }
        }
        #region преобразование координат
        public double Idx2Depth(int idx)
        {
            return idx * _step + _base;
        }

        public int Depth2Idx(double depth)
        {
            // Rounds to the nearest index. Example: base 1000, step 0.5 and depth 1001.2 give 2.4,
            // which becomes index 2. Depths outside the grid give an index outside the array.
            return Convert.ToInt32((depth - _base) / _step);
        }

        #endregion
    }
}
