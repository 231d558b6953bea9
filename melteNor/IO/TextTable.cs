/*
 * Holds a delimited text table row by row, each row a string array whose length must equal
 * ColCount. Read splits each non-empty line with Str.Split on Delimiter and widens the table when
 * a line has more fields. Write joins each row with Str.Union using Delimiter and Pads. Unlike
 * OldTextTable, it has no header row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace melteNor.IO {
    public class TextTable {
        private int _colcount;
        public int ColCount {
            get { return _colcount; }
            set {
                // Changing the width rebuilds every row array, copying the cells that fit and
                // filling new cells with empty strings. For example, going from 2 to 4 columns
                // turns a,b into a,b,"","".
                if (value == ColCount)
                    return;
                for (int i = 0; i < RowCount; i++) {
                    SetColCount(i, value);
                }
                _colcount = value;
            }
        }

        private void SetColCount(int idx, int colcount) {
            string[] newrow = new string[colcount];
            for (int i = 0; i < newrow.Length; i++) {
                if (i < _rows[idx].Length)
                    newrow[i] = this[i, idx];
                else
                    newrow[i] = "";
            }
            _rows[idx] = newrow;
        }

        private int _pads;
        public int Pads {
            get { return _pads; }
            set { _pads = value; }
        }
        private string _delimiter = "\t";

        public string Delimiter {
            get { return _delimiter; }
            set { _delimiter = value; }
        }
        private List<string[]> _rows = new List<string[]>();

        public string this[int col, int row] {
            get { return _rows[row][col]; }
            set { _rows[row][col] = value; }
        }

        public int RowCount {
            get { return _rows.Count; }
            set {
                // Shrinking drops rows from the end; growing appends rows of ColCount empty
                // strings.
                if (value == RowCount)
                    return;
                if (value < RowCount)
                    _rows.RemoveRange(value, RowCount - value);
                while (value > RowCount) {
                    AddRow();
                }
            }
        }

        public void AddRow() {
            string[] row = new string[_colcount];
            for (int i = 0; i < row.Length; i++) {
                row[i] = "";
            }
            AddRow(row);
        }

        public void AddRow(string[] row) {
            // A row must have exactly ColCount cells, and the array is stored as given.
            if (row.Length != ColCount)
                throw new ArgumentException("неверное количество колонок в строке");
            _rows.Add(row);
        }

        public void Write(string path, Encoding encoding) {
            // Overwrites the file at path, since append is false.
            StreamWriter sw = new StreamWriter(path, false, encoding);
            Write(sw);
            sw.Flush();
            sw.Close();
        }

        public void Write(Stream stream, Encoding encoding) {
            // The writer is flushed but not closed, so the caller's stream stays open.
            StreamWriter sw = new StreamWriter(stream, encoding);
            Write(sw);
            sw.Flush();
        }

        public void Write(TextWriter writer) {
            foreach (string[] item in _rows) {
                writer.WriteLine(Str.Union(item, Delimiter, Pads));
            }
        }

        public void Read(TextReader reader) {
            string line;
            while ((line = reader.ReadLine()) != null) {
                // Blank lines are skipped. A longer line first widens every existing row. A
                // shorter line makes AddRow throw; for example, after a 3-field line, a 2-field
                // line throws ArgumentException.
                if (line == "")
                    continue;
                string[] row = Str.Split(line, Delimiter);
                if (row.Length > ColCount)
                    ColCount = row.Length;
                AddRow(row);
            }
        }

        public TextTable() { }

        public TextTable(int colcount, int rowcount) {
            ColCount = colcount;
            RowCount = rowcount;
        }

        public TextTable(Stream stream, string delimiter) {
            Delimiter = delimiter;
            // The reader defaults to UTF-8 unless a byte order mark says otherwise. It is not
            // disposed, so the stream stays open, and DiscardBufferedData drops any read-ahead it
            // holds.
            StreamReader reader = new StreamReader(stream, true);
            Read(reader);
            reader.DiscardBufferedData();
        }

        public TextTable(Stream stream, string delimiter, Encoding encoding) {
            Delimiter = delimiter;
            StreamReader reader = new StreamReader(stream, encoding);
            Read(reader);
            reader.DiscardBufferedData();
        }

        public static TextTable Parse(string str, string delimiter) {
            TextTable table = new TextTable();
            table.Delimiter = delimiter;
            StringReader reader = new StringReader(str);
            table.Read(reader);
            return table;
        }

        public override string ToString() {
            StringWriter sw = new StringWriter();
            this.Write(sw);
            sw.Flush();
            return sw.ToString();
        }
    }
}
