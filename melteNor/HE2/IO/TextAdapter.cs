/*
 * Base adapter for delimited text tables that carry only curves. Opening parses the file into a
 * TextTable, wraps it as an import source and lets the user choose curves in ImportForm. Saving
 * resamples every curve onto one depth grid and writes a depth column plus one column per curve.
 * The static ToTextTable and FromTextTable convert between curve arrays and tables without any
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using melteNor.IO;
using melteNor.HE2.Data;
using melteNor.HE2.UI;

namespace melteNor.HE2.IO
{
    public class TextAdapter : FileAdapter
    {
        private string _delimiter;
        private int Precision = 3;
        /// <summary>
        /// Both reading and saving use code page 1251.
        /// </summary>
        private Encoding Encoding = Encoding.GetEncoding(1251);

        public TextAdapter(string desc, string ext, string delimiter)
            : base(desc, ext, AdapterCaps.Curves)
        {
            _delimiter = delimiter;
        }

        #region Методы базового класса
        
        public string Delimiter
        {
            get { return _delimiter; }
            set { _delimiter = value; }
        }

        public override Document OpenFile(string filename)
        {
            TextTable table;
            using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                table = new TextTable(stream, Delimiter, Encoding);
            TextTableCurveAdapter adapter = new TextTableCurveAdapter(table);
            ImportForm frm = new ImportForm();
            frm.FileName = filename;
            frm.File = adapter;

            // A cancelled import returns null.
            if (frm.Execute())
            {
                Document doc = new Document();
                doc.Curves.AddRange(frm.CreateCurves());
                return doc;
            }
            return null;
        }

        public override void SaveFile(string filename, Document doc)
        {
            // An empty document writes nothing, not even an empty file.
            if (doc.Curves.Count == 0) return;

            // The first curve's step sets the grid, and the range comes from the curve collection.
            // Example: range [1000, 1002] with step 0.5 gives 5 rows at 1000, 1000.5, ..., 1002.
            double step = doc.Curves[0].Data.Step;
            Range range = doc.Curves.Range;

            OldTextTable table = new OldTextTable();
            table.NumPads = 0;
            table.AddColumn("Depth");

            foreach (Data.Curve crv in doc.Curves)
            {
                // Columns are titled by each curve's alias, not its name.
                table.AddColumn(crv.Alias);
            }

            table.RowCount = Convert.ToInt32(range.Size / step) + 1;
            for (int row = 0; row < table.RowCount; row++)
            {
                double d = range.Min + row * step;
                table[0, row] = Str.ToString(d, Precision);
                for (int col = 0; col < doc.Curves.Count; col++)
                {
                    // Each curve is sampled with GetValue at the row's depth, so curves with other
                    // steps are resampled onto this grid.
                    table[col + 1, row] = Str.ToString(doc.Curves[col].Data.GetValue(d), Precision);
                }
            }
            
            table.Delimiter = Delimiter;
            table.Save(filename, Encoding);
        }

        #endregion

        public static TextTable ToTextTable(Data.Curve[] curves, Range range, double step, int precision)
        {
            TextTableCurveAdapter table = new TextTableCurveAdapter(new TextTable());
            
            // ColCount leaves out the depth column; SetRange then fills in the depths and the
            // depth header.
            table.ColCount = curves.Length;
            table.SetRange(range, step);
            for (int i = 0; i < curves.Length; i++)
            {
                table.SetColName(i, curves[i].Alias);
            }

            for (int i = 0; i < table.RowCount; i++)
            {
                double depth = table.GetDepth(i);
                for (int j = 0; j < curves.Length; j++)
                {
                    table[j, i] = curves[j].Data.GetValue(depth);
                }
            }
            return table.BaseTable;
        }

        public static Data.Curve[] FromTextTable(TextTable table)
        {
            TextTableCurveAdapter adapter = new TextTableCurveAdapter(table);

            // A table with no curve columns, a NaN step or a null range gives an empty array
            // instead of an exception.
            if (adapter.ColCount <= 0 || double.IsNaN(adapter.GetStep()) || adapter.GetRange().IsNull)
                return new Data.Curve[0];

            List<Data.Curve> curves = new List<Data.Curve>();
            string[] names = adapter.GetCurveNames();
            for (int i = 0; i < names.Length; i++)
            {
                // Every curve shares the table's step and range and receives all of its rows.
                Data.Curve crv = new Data.Curve(names[i], adapter.GetStep(), adapter.GetRange());
                float[] data = new float[adapter.GetDataCount()];
                adapter.GetData(i, adapter.GetRange(), data);
                crv.Data.FromArray(data);
                curves.Add(crv);
            }
            return curves.ToArray();
        }
    }
}
