/*
 * Presents a TextTable as curves for import and export. Row 0 of the table is the header and
 * column 0 holds depths, so curve i at data row r lives in table cell (i + 1, r + 1), and the
 * counts leave those out. Values pass through Str as text with Precision decimals. Step and range
 * are read from the depth column.
 */
using System;
using melteNor.UI;
using melteNor.IO;
using melteNor.HE2.IO;
using melteNor.HE2.Data;
using melteNor.HE2.UI;

namespace melteNor.HE2.IO
{
    public sealed class TextTableCurveAdapter : IImportFile
    {
        private TextTable _table;

        public int Precision = 3;

        public TextTableCurveAdapter(TextTable table)
        {
            _table = table;
        }

        public TextTable BaseTable
        {
            get { return _table; }
        }

        public int ColCount
        {
            get { return _table.ColCount - 1; }
            // Setting the count adds the depth column back: ColCount 3 gives a table of 4 columns.
            set { _table.ColCount = value + 1; }
        }

        public int RowCount
        {
            get { return _table.RowCount - 1; }
            set { _table.RowCount = value + 1; }
        }

        public string GetColName(int idx)
        {
            return _table[idx + 1, 0];
        }

        public void SetColName(int idx, string name)
        {
            _table[idx + 1, 0] = name;
        }

        public float this[int col, int row]
        {
            get
            {
                return Str.ToFloat(_table[col + 1, row + 1]);
            }
            set
            {
                _table[col + 1, row + 1] = Str.ToString(value, Precision);
            }
        }

        public double GetDepth(int row)
        {
            return Str.ToDouble(_table[0, row + 1]);
        }

        public void SetDepth(int row, double depth)
        {
            _table[0, row + 1] = Str.ToString(depth, Precision);
        }

        public void SetRange(Range range, double step)
        {
            // Example: range [0, 10] with step 2.5 gives 5 data rows with depths 0 to 10, plus the
            // header row.
            RowCount = Convert.ToInt32(range.Size / step) + 1;
            _table[0, 0] = "Depth";
            for (int row = 0; row < RowCount; row++)
            {
                SetDepth(row, range.Min + row * step);
            }
        }
        #region IImportFile Members

        public string[] GetCurveNames()
        {
            string[] ret = new string[ColCount];
            for (int i = 0; i < ColCount; i++)
            {
                ret[i] = GetColName(i);
            }
            return ret;
        }

        public string GetDimension(int index)
        {
            // Every dimension is returned as an empty string.
            return "";
        }

        public Range GetRange()
        {
            return new Range(GetDepth(0), GetDepth(RowCount - 1));
        }

        /// <summary>
        /// Only the first two depths are used, so the depth spacing is taken to be even.
        /// </summary>
        public double GetStep()
        {
            return GetDepth(1) - GetDepth(0);
        }

        public void GetData(int index, Range range, float[] data)
        {
            // Only the full range is accepted, and data must hold at least RowCount values.
            if (range != GetRange()) throw new Exception("Извлечение части данных для этого типа файлов не поддерживается");
            
            for (int i = 0; i < RowCount; i++)
            {
                data[i] = this[index, i];
            }
        }

        public int GetDataCount()
        {
            return RowCount;
        }

        #endregion
    }
}
