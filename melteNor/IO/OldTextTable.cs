/*
 * Keeps a text table with named columns, stored column by column. Each TextColumn is a list of
 * cell strings, and RowCount keeps that length equal across all columns. Load reads an OldTextFile
 * whose first line holds the column names and whose later lines hold the cells, splitting each
 * with Str.Split on Delimiter. Save and ToString join names and rows back with Str.Union using
 * Delimiter and NumPads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace melteNor.IO {
    public class OldTextTable {
        private int _rowcount;
        private int _numpads;
        private List<TextColumn> _cols = new List<TextColumn>();
        private string _delimiter = "\t";

        public string Delimiter {
            get { return _delimiter; }
            set { _delimiter = value; }
        }
        public int NumPads {
            get { return _numpads; }
            set { _numpads = value; }
        }
        public int ColCount {
            get { return _cols.Count; }
            // Grows by appending unnamed columns sized to the current row count, or shrinks by
            // dropping columns from the end.
            set {
                if (value > ColCount) {
                    while (ColCount < value) {
                        AddColumn("");
                    }
                }
                if (value < ColCount) {
                    while (ColCount > value) {
                        RemoveColumn(ColCount - 1);
                    }
                }
            }
        }

        public int RowCount {
            get { return _rowcount; }
            // Resizes every column, padding with empty strings or cutting rows off the end.
            set {
                _rowcount = value;
                foreach (TextColumn col in _cols) {
                    col.SetCount(value);
                }
            }
        }

        public void AddColumn(string name) {
            // New columns start with _rowcount empty cells so that all columns stay the same
            // length.
            _cols.Add(new TextColumn(name, _rowcount));
        }

        public void RemoveColumn(int idx) {
            _cols.RemoveAt(idx);
        }

        public void AddColumn(string name, string[] values) {
            // A column added with data must match RowCount exactly, which keeps all columns the
            // same length.
            if (values.Length != RowCount)
                throw new Exception("Column data length invalid");
            _cols.Add(new TextColumn(name, values));
        }

        public string this[int col, int row] {
            get { return _cols[col][row]; }
            set { _cols[col][row] = value; }
        }

        public void SetColName(int idx, string name) {
            _cols[idx].Name = name;
        }
        public string GetColName(int idx) {
            return _cols[idx].Name;
        }
        public string[] ColNames {
            get {
                List<string> l = new List<string>();
                foreach (TextColumn col in _cols) {
                    l.Add(col.Name);
                }
                return l.ToArray();
            }
        }

        public string[] GetRow(int idx) {
            List<string> l = new List<string>(ColCount);
            foreach (TextColumn col in _cols) {
                l.Add(col[idx]);
            }
            return l.ToArray();
        }

        public void SetRow(int idx, string[] row) {
            // Writes row[i] into column i. A shorter array leaves the remaining cells unchanged.
            for (int i = 0; i < row.Length; i++) {
                this[i, idx] = row[i];
            }
        }

        public void Load(string filename, Encoding encoding) {
            OldTextFile tf = new OldTextFile(filename,encoding);
            Load(tf);
        }
        public void Load(string filename) {
            OldTextFile tf = new OldTextFile(filename);
            Load(tf);
        }
        void Load(OldTextFile file) {
            // An empty file leaves the table unchanged.
            if (file.Count == 0)
                return;
            // New columns are appended after any existing ones, and first records where they start
            // so the data lands in them.
            int first = ColCount;
            string[] s = Str.Split(file[0], Delimiter);
            foreach (string ns in s) {
                AddColumn(ns);
            }
            // Every column, old and new, is resized to one row per data line; for example, a
            // 5-line file gives 4 rows. A line with fewer fields than the header leaves its
            // remaining cells empty.
            RowCount = (file.Count - 1);
            for(int i=0;i<RowCount;i++) {
                s = Str.Split(file[i+1],Delimiter);
                for (int j = 0; j < s.Length; j++) {
                    this[first + j, i] = s[j];
                }
            }
        }
        public void SaveAnsi(string filename) {
            // Uses code page 1251, while SaveUnicode writes UTF-16 through Encoding.Unicode.
            Save(filename,Encoding.GetEncoding(1251));
        }
        public void SaveUnicode(string filename) {
            Save(filename, Encoding.Unicode);
        }
        public void Save(string filename, Encoding encoding) {
            using (Stream stm = new FileStream(filename, FileMode.Create)) {
                Save(stm, encoding);
                stm.Close();
            }
        }
        public void Save(Stream stm, Encoding encoding) {
            OldTextFile tf = new OldTextFile(encoding);
            // The line of column names comes first, matching the layout Load expects.
            tf.Add(Str.Union(ColNames, Delimiter, NumPads));
            for (int i = 0; i < RowCount; i++) {
                tf.Add(Str.Union(GetRow(i), Delimiter, NumPads));
            }
            tf.Save(stm);
        }
        public override string ToString() {
            StringBuilder SB = new StringBuilder();
            SB.AppendLine(Str.Union(ColNames,Delimiter,NumPads));
            for (int i = 0; i < RowCount; i++) {
                SB.AppendLine(Str.Union(GetRow(i), Delimiter, NumPads));
            }
            return SB.ToString();
        }
    }
    class TextColumn : List<string> {
        public string Name = "";
        public TextColumn(string name, int count) {
            Name = name;
            SetCount(count);
        }
        public TextColumn(string name, string[] values) {
            Name = name;
            Capacity = values.Length;
            AddRange(values);
        }
        public void SetCount(int newcount) {
            if (newcount > this.Count) {
                // Capacity is set once before padding so the list does not regrow for each added
                // cell.
                Capacity = newcount;
                while (newcount > Count) {
                    Add("");
                }
            }
            if (newcount < Count) {
                RemoveRange(newcount, Count - newcount);
            }
        }
    }
}
