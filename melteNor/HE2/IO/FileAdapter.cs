/*
 * Describes file formats and implements the LAS one. For reading, the file is parsed into a Las
 * object and wrapped in a private IImportFile adapter. The ImportForm reads curve names, range,
 * step and data through that adapter. When the form is confirmed, the curves it builds go into a
 * new Document. For writing, LasExport fills a fresh Las object section by section and saves it.
 * SaveFile sets Range and Step first, because WriteWell and WriteCurves read them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using melteNor.HE2.UI;

namespace melteNor.HE2.IO
{
    /// <summary>
    /// Base for one file format: a description, an extension and capability flags, plus the open
    /// and save operations each format supplies.
    /// </summary>
    public abstract class FileAdapter
    {
        /// <summary>
        /// The three values are only set here; the properties below expose them read-only.
        /// </summary>
        public FileAdapter(string desc, string ext, AdapterCaps caps)
        {
            _description = desc;
            _extension = ext;
            _caps = caps;
        }

        /// <summary>
        /// Открыть файл и вернуть новый документ
        /// </summary>
        public abstract Document OpenFile(string filename);

        /// <summary>
        /// Записать документ в файл
        /// </summary>
        public abstract void SaveFile(string filename, Document doc);

        /// <summary>
        /// Описание формата
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
        }

        /// <summary>
        /// Расширение файла (напимер .las)
        /// </summary>
        public string Extension
        {
            get
            {
                return _extension;
            }
        }

        /// <summary>
        /// Возможности файла
        /// </summary>
        public AdapterCaps Caps
        {
            get
            {
                return _caps;
            }
        }

        private string _description;
        private string _extension;
        private AdapterCaps _caps;
    }

    /// <summary>
    /// Адаптер формата Las
    /// </summary>
    public class LasAdapter : FileAdapter
    {
        #region Constructor, Destructor

        /// <summary>
        /// Registered as ".las" with curve capability only.
        /// </summary>
        public LasAdapter()
            : base("Las file", ".las", AdapterCaps.Curves)
        {
        }

        #endregion
        #region Files
        
        /// <summary>
        /// Returns null when the user does not confirm the import form, so callers must handle a
        /// null document.
        /// </summary>
        public override Document OpenFile(string filename)
        {

            Las las = new Las(filename);
            LasImport import = new LasImport(las);

            UI.ImportForm frm = new UI.ImportForm();
            frm.FileName = filename;
            frm.File = import;

            // Nothing is built unless Execute returns true.
            if (frm.Execute())
            {
                Document doc = new Document();
                doc.Curves.AddRange(frm.CreateCurves());
                // Every created curve gets the same well header values; GetValues builds a new
                // collection on each call.
                foreach (HE2.Data.Curve curve in doc.Curves)
                {
                    curve.Values.Assign(import.GetValues());
                }

                return doc;
            }

            return null;
        }

        public override void SaveFile(string filename, Document doc)
        {
            // A document without curves writes no file at all.
            if (doc.Curves.Count == 0)
                return;

            LasExport export = new LasExport();
            // The range comes from the whole curve collection, but the step is taken from the
            // first curve only.
            export.Range = doc.Curves.Range;
            export.Step = doc.Curves[0].Data.Step;

            export.WriteVersion();
            export.WriteWell();
            export.WriteCurves(doc.Curves.ToArray());

            export.Save(filename);
        }

        #endregion

        /// <summary>
        /// Exposes a parsed Las file to the import form through IImportFile.
        /// </summary>
        private class LasImport : IImportFile
        {
            public LasImport(Las las)
            {
                this.las = las;
            }

            #region IImportFile

            public string[] GetCurveNames()
            {
                List<string> res = new List<string>();

                foreach (Las.Property prop in las.Curves)
                {
                    res.Add(prop.Name);
                }

                return res.ToArray();
            }

            public Range GetRange()
            {
                return las.Data.Range;
            }

            public double GetStep()
            {
                // The absolute value keeps the step positive even when the header gives it
                // negative (-0.1 becomes 0.1), so slot indices in GetData count upward from
                // range.Min.
                return Math.Abs(las.Well.GetDouble("STEP"));
            }

            public double GetNull()
            {
                // Stored values matching this marker are turned into NaN in GetData.
                return las.Well.GetDouble("NULL");
            }

            public string GetDimension(int index)
            {
                return las.Curves[index].Dimension;
            }

            public int GetDataCount()
            {
                return las.Data.Count;
            }

            public void GetData(int index, Range range, float[] data)
            {
                // Rejects curve indices outside 0..Curves.Count-1 before any data is touched.
                if ((index < 0) || (index >= las.Curves.Count))
                    throw new LasException("Неверный индекс кривой");

                double step = GetStep();
                double _null = GetNull();

                for (int i = 0; i < las.Data.Count; i++)
                {
                    // Column 0 of the data table is taken as depth for every row.
                    double depth = las.Data[0, i];

                    if (range.Contains(depth))
                    {
                        double value = las.Data[index, i];
                        // Values within 0.001 of the NULL marker count as missing, e.g. -999.25
                        // read back as -999.2504 still becomes NaN.
                        if (Flt.Equals(value, _null, 0.001))
                            value = double.NaN;

                        // The slot is the rounded step count from range.Min: depth 1002.3, Min
                        // 1000, step 0.1 gives k = 23. Rows outside the range are skipped, and
                        // slots with no matching row keep whatever the caller's array held.
                        int k = Convert.ToInt32((depth - range.Min) / step);
                        data[k] = (float)value;
                    }
                }
            }

            /// <summary>
            /// Copies the DATE, TIME, WELL and MEST entries of the well section and the IPRB and
            /// NPRB entries of the other section under fixed display labels.
            /// </summary>
            public ValueCollection GetValues()
            {
                ValueCollection values = new ValueCollection();
                values.SetValue("Дата записи", las.Well.GetValue("DATE"));
                values.SetValue("Время записи", las.Well.GetValue("TIME"));
                values.SetValue("Номер скважины", las.Well.GetValue("WELL"));
                values.SetValue("Участок", las.Well.GetValue("MEST"));
                values.SetValue("Имя прибора", las.Other.GetValue("IPRB"));
                values.SetValue("Номер прибора", las.Other.GetValue("NPRB"));
                return values;
            }

            #endregion

            private Las las;
        }

        /// <summary>
        /// Builds a LAS file in memory; Range and Step must be set before WriteWell and
        /// WriteCurves.
        /// </summary>
        public class LasExport
        {
            /// <summary>
            /// Mnemonics of the well section entries for start, step, stop and the missing-value
            /// marker.
            /// </summary>
            public static string IDSTART = "STRT";
            public static string IDSTEP = "STEP";
            public static string IDSTOP = "STOP";
            public static string IDNULL = "NULL";

            public Range Range;
            public double Step;

            /// <summary>
            /// Declares LAS version 2.0 with one line per depth step.
            /// </summary>
            public void WriteVersion()
            {
                Las.Version.Add("VERS", "2.0", "", "CWLS LOG ASCII STANDARD -VERSION 2.0");
                Las.Version.Add("WRAP", "NO", "", "ONE LINE PER DEPTH STEP");
            }

            public void WriteWell()
            {
                // All four well entries are written in metres.
                Las.Well.Add(IDSTART, Str.ToString(Range.Min), "M", "");
                Las.Well.Add(IDSTOP, Str.ToString(Range.Max), "M", "");
                Las.Well.Add(IDSTEP, Str.ToString(Step), "M", "");
                Las.Well.Add(IDNULL, Str.ToString(Null), "M", "");
            }

            public void WriteCurves(HE2.Data.Curve[] curves)
            {
                // DEPTH is the first curve, so document curve i lands in data column i + 1.
                Las.Curves.Add("DEPTH", "", "M", "Depth curve");
                foreach (HE2.Data.Curve curve in curves)
                {
                    Las.Curves.Add(curve.Alias, "", curve.Dimension, curve.Name);
                }

                // The 0.001 margin keeps Range.Max in the output despite accumulated rounding,
                // e.g. Min 0, Max 1, Step 0.5 gives rows at 0, 0.5 and 1.
                for (double depth = Range.Min; depth < Range.Max + 0.001; depth += Step)
                {
                    double[] rowdata = new double[curves.Length + 1];
                    rowdata[0] = depth;
                    for (int i = 0; i < curves.Length; i++)
                    {
                        double value = curves[i].Data.GetValue(depth);
                        // Missing values are written as Null, which is also the NULL entry in the
                        // well section.
                        if (double.IsNaN(value))
                            value = Null;

                        rowdata[i + 1] = value;
                    }

                    Las.Data.AddRow(rowdata);
                }
            }

            public void Save(string path)
            {
                Las.Save(path);
            }

            /// <summary>
            /// Each export owns its own Las object, which Save writes out.
            /// </summary>
            private Las Las = new Las();
            /// <summary>
            /// Default missing-value marker; change it before WriteWell so the header and the data
            /// agree.
            /// </summary>
            public double Null = -9999.9;
        }
    }
}
