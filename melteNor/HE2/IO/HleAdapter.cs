/*
 * Converts between the Document model and the older Hle file model in both directions. OpenFile
 * loads an Hle, copies its header values and turns every curve of every record into a Data.Curve.
 * SaveFile builds a fresh Hle with one record per document curve and writes it. The overloaded
 * Adopt methods each convert one piece: a curve, the header or a status. The two curve overloads
 * mirror each other's depth offsets, NaN marker and hidden zones.
 */
using System;
using System.Collections.Generic;
using melteNor.HE2.Data;
using melteNor.HE2.IO;

namespace melteNor.HE2.IO
{
    public sealed class HleAdapter : FileAdapter
    {
        public HleAdapter()
            : base("Hole Editor 1 file", ".hle", AdapterCaps.All)
        { }

        #region FileAdapter Members

        public override Document OpenFile(string filename)
        {
            Document doc = new Document();
            Hle hle = new Hle(filename);
            doc.FileName = filename;

            doc.Values.Assign(Adopt(hle.Data.Head));
            // A record may hold several curves; each becomes its own document curve, and all of
            // them take that record's status.
            foreach (Hle.Record rec in hle.Data.Records)
            {
                foreach (Hle.Curve crv in rec.Curves)
                {
                    doc.Curves.Add(Adopt(rec, crv));
                }
            }

            return doc;
        }

        public override void SaveFile(string filename, Document doc)
        {
            Hle hle = new Hle();
            
            hle.Data.Head = Adopt(doc.Values);
            
            // Each document curve gets its own record holding exactly one curve, so records that
            // grouped several curves on load are split up on save.
            foreach (Data.Curve crv in doc.Curves)
            {
                hle.Data.Records.Add(Adopt(crv));
            }

            hle.Save(filename);

            // FileName changes only after Save returns, so a failed write leaves the document's
            // old name in place.
            doc.FileName = filename;
        }

        #endregion

        /// <summary>
        /// The marker written in place of NaN samples, because the older format stores plain
        /// doubles; loading turns it back into NaN.
        /// </summary>
        private const float NullValue = -999f;

        private Data.Curve Adopt(Hle.Record rec, Hle.Curve crv)
        {
            // The start depth is Cpm + 10 - Ly, and the end adds one step per sample. Example: Cpm
            // 990, Ly 10, step 0.1 and 500 samples give min 990 and max 1040.
            double min = crv.Cpm + 10d - crv.Ly;
            double max = min + crv.Marks.Step * crv.Data.Length;
            Data.Curve ret = 
                new Data.Curve(crv.Name, crv.Marks.Step, new Range(min, max));
            ret.Alias = crv.Method;
            ret.Dimension = crv.Dimension;
            ret.Status = Adopt(rec.Status);
            ret.Data.FromArray(
                Array.ConvertAll<double, float>(crv.Data, v => v == NullValue ? float.NaN : Convert.ToSingle(v)));
            ret.SourceDepth = crv.SourceDepth;
            ret.Values = Adopt(crv.Values);

            // Marks are created only when the file has some. Marks.Cpm keeps the +10 shift but not
            // the -Ly one, matching the save side, which subtracts 10 from Marks.Cpm and writes
            // Marks.Ly back into Ly.
            if (crv.Marks.Count > 0)
            {
                ret.Data.CreateMarks();
                ret.Marks.Add(crv.Marks);
                ret.Marks.Cpm = crv.Cpm + 10d;
                ret.Marks.Ly = crv.Ly;
            }

            foreach (Range r in crv.InvisibleZones)
            {
                // Zone edges lie half a step outside the hidden points (see saving), where rounding to a
                // point is ambiguous; a quarter step inwards keeps the neighbouring points.
                ret.Data.RemoveRange(new Range(r.Min + crv.Marks.Step / 4, r.Max - crv.Marks.Step / 4));
            }
            ret.Data.Pack();
            return ret;
        }

        private Hle.Record Adopt(Data.Curve source)
        {
            Hle.Record ret = new Hle.Record();
            Hle.Curve crv = new Hle.Curve();
            ret.Curves.Add(crv);

            ret.Name = source.Name;
            ret.Status = Adopt(source.Status);

            crv.Name = source.Name;
            crv.Method = source.Alias;
            crv.Dimension = source.Dimension;
            crv.SourceDepth = source.SourceDepth;
            crv.Values = Adopt(source.Values);

            // NaN samples are written as NullValue; every other value widens from float to double
            // unchanged.
            crv.Data = new double[source.Data.Count];
            for (int i = 0; i < source.Data.Count; i++)
            {
                float value = source.Data[i];
                if (float.IsNaN(value))
                    crv.Data[i] = NullValue;
                else
                    crv.Data[i] = value;
            }

            // Step is written on both branches because loading reads it from Marks.Step even when
            // the curve has no marks.
            crv.Marks.Step = source.Data.Step;
            if (source.Marks != null)
            {
                crv.Cpm = source.Marks.Cpm - 10d;
                crv.Ly = source.Marks.Ly;
                crv.Marks.AddRange(source.Marks.GetIndexes());
                crv.Marks.FirstMarkDepth = source.Marks.First;
            }
            else
            {
                // Without marks, Cpm is the range start and Ly is 10, so loading's Cpm + 10 - Ly
                // gives back Range.Min.
                crv.Cpm = source.Data.Range.Min;
                crv.Ly = 10d;
            }

            // Each gap between consecutive data ranges becomes a hidden zone, kept half a step
            // away from the data on both sides. Example: ranges [100,110] and [120,130] with step
            // 1 give the zone [110.5,119.5]. A single range writes no zones.
            Range[] ranges = source.Data.GetRanges();
            if (ranges.Length > 1)
            {
                double half = source.Data.Step / 2;
                for (int i = 1; i < ranges.Length; i++)
                {
                    crv.InvisibleZones.Add(new Range(ranges[i - 1].Max + half, ranges[i].Min - half));
                }
            }

            return ret;
        }

        private ValueCollection Adopt(Hle.HeadData source)
        {
            ValueCollection col = new ValueCollection();
            foreach (Hle.HeadValue value in source)
            {
                col.SetValue(value.Name, value.Value);
            }
            return col;
        }

        private Hle.HeadData Adopt(ValueCollection source)
        {
            Hle.HeadData hd = new Hle.HeadData();
            foreach (ValueItem item in source)
            {
                hd.Add(item.Key, item.Value);
            }
            return hd;
        }

        /// <summary>
        /// Any status not listed maps to Hle's Inknown value.
        /// </summary>
        private Hle.Record.RecStatus Adopt(Data.CurveStatus status)
        {
            switch (status)
            {
                case CurveStatus.Main: return Hle.Record.RecStatus.Main;
                case CurveStatus.Print: return Hle.Record.RecStatus.Print;
                case CurveStatus.Control: return Hle.Record.RecStatus.Control;
                case CurveStatus.Error: return Hle.Record.RecStatus.Error;
                case CurveStatus.Calibrate: return Hle.Record.RecStatus.Calibr;
                default: return Hle.Record.RecStatus.Inknown;
            }
        }

        /// <summary>
        /// Any unlisted Hle status, Inknown included, loads as Main, so a curve saved with an
        /// unknown status comes back as Main.
        /// </summary>
        private CurveStatus Adopt(Hle.Record.RecStatus status)
        {
            switch (status)
            {
                case Hle.Record.RecStatus.Main: return CurveStatus.Main;
                case Hle.Record.RecStatus.Print: return CurveStatus.Print;
                case Hle.Record.RecStatus.Control: return CurveStatus.Control;
                case Hle.Record.RecStatus.Error: return CurveStatus.Error;
                case Hle.Record.RecStatus.Calibr: return CurveStatus.Calibrate;
                default: return CurveStatus.Main;
            }
        }
    }
}
