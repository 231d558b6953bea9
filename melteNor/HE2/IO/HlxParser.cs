/*
 * Converts parts of a hole project between objects and SimpleXml nodes or binary streams: notes,
 * value marks, user ranges, version info, curve metadata, curve samples and lithology columns.
 * Most parts have a stream overload that loads or creates a root node and passes it to a node
 * overload, so the same logic serves a standalone stream and a child node inside curve metadata.
 * ReadWriteCurveMeta uses one body for both directions, passing each current value as the default
 * and assigning the result back, with IsReading and IsWriting branches where the two directions
 * differ. ReadCurveData reads exactly data.Count floats, so that count must match what
 * WriteCurveData wrote for data.Range.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using melteNor.HE2.Data;
using melteNor.HE2.Lyth;
using melteNor;
using melteNor.IO;

namespace melteNor.HE2.IO
{
    /// <summary>
    /// Parser for Hlx simple xml files
    /// </summary>
    internal static class HlxParser
    {
        #region ValueCollection

        /// <summary>
        /// Loads the root from the stream and hands it to the node overload, which leaves the
        /// collection empty if that root is null.
        /// </summary>
        public static void ReadValueCollection(Stream stream, ValueCollection values)
        {
            ReadValueCollection(SimpleXml.Load(stream), values);
        }

        /// <summary>
        /// Clears first, so a null node leaves the collection empty rather than keeping old items.
        /// </summary>
        public static void ReadValueCollection(SimpleXml xml, ValueCollection values)
        {
            values.Clear();

            if (xml == null)
                return;

            foreach (SimpleXml node in xml.Nodes("Item"))
            {
                // A missing Name or Value attribute becomes an empty string; items are added in
                // file order through SetValue.
                values.SetValue(
                    node.AttributeText("Name", ""),
                    node.AttributeText("Value", ""));
            }
        }

        /// <summary>
        /// Produces a Values root with one Item per entry, which is the layout ReadValueCollection
        /// reads back.
        /// </summary>
        public static void WriteValueCollection(Stream stream, ValueCollection values)
        {
            SimpleXml xml = SimpleXml.Create("Values");
            WriteValueCollection(xml, values);
            xml.Save(stream);
        }

        /// <summary>
        /// Only appends Item children; nothing already under xml is removed first.
        /// </summary>
        public static void WriteValueCollection(SimpleXml xml, ValueCollection values)
        {
            foreach (ValueItem item in values)
            {
                SimpleXml node = xml.AddNode("Item");
                node.AttributeText("Name", item.Key);
                node.AttributeText("Value", item.Value);
            }
        }

        #endregion

        #region UserMarks

        public static void ReadUserMarks(Stream stream, UserMarks marks)
        {
            // Same pattern as the notes: load the root, then read it through the node overload.
            ReadUserMarks(SimpleXml.Load(stream), marks);
        }

        public static void ReadUserMarks(SimpleXml xml, UserMarks marks)
        {
            // A mark with no Value reads as NaN, and one with no Color reads as red.
            marks.Clear();

            if (xml == null)
                return;

            foreach (SimpleXml node in xml.Nodes("Mark"))
            {
                UserMark mark = new UserMark(
                    node.AttributeDouble("Value", double.NaN),
                    node.AttributeText("Name", ""),
                    node.AttributeColor("Color", System.Drawing.Color.Red));

                // Fixed is not a constructor argument, so it is set afterwards, with false when
                // the attribute is absent.
                mark.Fixed = node.AttributeBool("Fixed", false);

                marks.Add(mark);
            }
        }

        public static void WriteUserMarks(Stream stream, UserMarks marks)
        {
            SimpleXml xml = SimpleXml.Create("UserMarks");
            WriteUserMarks(xml, marks);
            xml.Save(stream);
        }

        /// <summary>
        /// Writes the four attributes ReadUserMarks reads back: Value, Name, Color and Fixed.
        /// </summary>
        public static void WriteUserMarks(SimpleXml xml, UserMarks marks)
        {
            foreach (UserMark mark in marks)
            {
                SimpleXml node = xml.AddNode("Mark");
                node.AttributeDouble("Value", mark.Value);
                node.AttributeText("Name", mark.Name);
                node.AttributeColor("Color", mark.Color);
                node.AttributeBool("Fixed", mark.Fixed);
            }
        }

        #endregion

        #region UserRanges

        /// <summary>
        /// Unlike notes and marks, ranges have no node overload; loading and reading happen in one
        /// method.
        /// </summary>
        public static void ReadUserRanges(Stream stream, UserRanges ranges)
        {
            SimpleXml xml = SimpleXml.Load(stream);

            // Cleared before the null check, so an unreadable file leaves no ranges.
            ranges.Clear();

            if (xml == null)
                return;

            foreach (SimpleXml node in xml.Nodes("Range"))
            {
                // A missing Min or Max becomes NaN; Name, Color and Fixed are assigned after
                // construction with empty text, red and false as defaults.
                UserRange rng = new UserRange(
                    node.AttributeDouble("Min", double.NaN),
                    node.AttributeDouble("Max", double.NaN));
                rng.Name = node.AttributeText("Name", "");
                rng.Color = node.AttributeColor("Color", System.Drawing.Color.Red);
                rng.Fixed = node.AttributeBool("Fixed", false);
                ranges.Add(rng);
            }
        }

        /// <summary>
        /// Each range is stored as a Range node with Min and Max attributes taken from rng.Range,
        /// matching what ReadUserRanges expects.
        /// </summary>
        public static void WriteUserRanges(Stream stream, UserRanges ranges)
        {
            SimpleXml xml = SimpleXml.Create("UserRanges");
            foreach (UserRange rng in ranges)
            {
                SimpleXml node = xml.AddNode("Range");
                node.AttributeDouble("Min", rng.Range.Min);
                node.AttributeDouble("Max", rng.Range.Max);
                node.AttributeText("Name", rng.Name);
                node.AttributeColor("Color", rng.Color);
                node.AttributeBool("Fixed", rng.Fixed);
            }
            xml.Save(stream);
        }

        #endregion

        #region Version

        public static void ReadVersion(Stream stream)
        {
            // A null stream returns at once, with no message and no version check.
            if (stream == null)
                return;

            SimpleXml xml = SimpleXml.Load(stream);
            // The 0.001 margin keeps a file saved by this same version from raising the
            // newer-version message.
            double programVersion = HEdit2.Version + 0.001;

            // Every Message node in the file is shown to the user before the version check.
            foreach (SimpleXml node in xml.Nodes("Message"))
                MessageBox.Show(node.Text);

            // Версия файла
            double fileVersion = xml.InnerDouble("Version", programVersion);
            // For example, with HEdit2.Version 2.1 a file storing 2.1 is compared with 2.101 and
            // shows nothing, while a file storing 2.2 shows the message. With no Version element
            // the default equals programVersion, so no message appears.
            if (programVersion < fileVersion)
                MessageBox.Show(string.Format("Файл создан в более новой версии программы {0} вы используете версию {1}. Пожалуйста зайдите на сайт meltenor.example, чтобы скачать новую версию", fileVersion, HEdit2.Version));
        }

        /// <summary>
        /// Only Version and any Message nodes are used by ReadVersion; Application and Date are
        /// stored alongside them.
        /// </summary>
        public static void WriteVersion(Stream stream)
        {
            SimpleXml xml = SimpleXml.Create("Version");
            xml.InnerText("Application", "Hole Editor 2");
            xml.InnerText("Version", HEdit2.VersionString);
            // DateTime.Now.ToString uses the current culture, so the stored date text depends on
            // the machine's regional settings.
            xml.InnerText("Date", DateTime.Now.ToString());
            xml.Save(stream);
        }

        #endregion

        #region Curve

        /// <summary>
        /// Чтение и запись метаданных кривой
        /// </summary>
        public static void ReadWriteCurveMeta(SimpleXml xml, Curve curve)
        {
            // Each property passes the curve's current value as the default and assigns the result
            // back, so the same statement serves reading and writing.
            curve.Name = xml.InnerText("Name", curve.Name);
            curve.Alias = xml.InnerText("Alias", curve.Alias);

            curve.Dimension = xml.InnerText("Dimension", curve.Dimension);

            // The result is not assigned, so ID is stored on writing but never restored on
            // reading.
            xml.InnerInt("ID", curve.ID);
            curve.Data.Step = xml.InnerDouble("Step", curve.Data.Step);

            curve.Pen.Color = xml.InnerColor("Color", curve.Pen.Color);
            curve.Pen.Width = xml.InnerFloat("Width", curve.Pen.Width);
            // DashStyle is stored as its integer enum value and cast back to the enum.
            curve.Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)xml.InnerInt("DashStyle", (int)curve.Pen.DashStyle);


            // Status is stored by enum name through ReadWriteCurveStatus.
            curve.Status = ReadWriteCurveStatus(xml, "Status", curve.Status);

            // Данные
            curve.Data.Range = ReadWriteRange(xml, "Range", curve.Data.Range);
            // Both the data range and the recorded depth are child nodes holding Min and Max
            // attributes, handled by ReadWriteRange.
            curve.SourceDepth = ReadWriteRange(xml, "Recorded", curve.SourceDepth);

            // The fill settings are written only when a fill value is set, but reading always
            // tries them.
            if ((xml.IsReading) || !float.IsNaN(curve.Fill.Value))
            {
                curve.Fill.Value = xml.InnerFloat("Fill_value", curve.Fill.Value);
                curve.Fill.LoColor = xml.InnerColor("Fill_LoColor", curve.Fill.LoColor);
                curve.Fill.HiColor = xml.InnerColor("Fill_HiColor", curve.Fill.HiColor);
            }

            // Заметки
            if (xml.IsWriting)
            {
                // On writing, notes and value marks become Values and ValueMarks child nodes built
                // by the same writers the standalone streams use.
                HlxParser.WriteValueCollection(xml.AddNode("Values"), curve.Values);
                HlxParser.WriteUserMarks(xml.AddNode("ValueMarks"), curve.ValueMarks);

                // Метки глубины
                if (curve.Marks != null)
                    ReadWriteMarks(xml, curve.Marks);
            }
            else
            {
                // GetNode's result goes to readers that clear their collections first and return
                // early on a null node.
                HlxParser.ReadValueCollection(xml.GetNode("Values"), curve.Values);
                HlxParser.ReadUserMarks(xml.GetNode("ValueMarks"), curve.ValueMarks);

                // Метки глубины
                if (xml.InnerText("CPM", "") != "")
                {
                    // A non-empty CPM element is taken to mean depth marks were stored;
                    // CreateMarks runs first so that curve.Marks exists before ReadWriteMarks
                    // fills it.
                    curve.Data.CreateMarks();
                    ReadWriteMarks(xml, curve.Marks);
                }
            }
        }

        /// <summary>
        /// A missing node gives an empty Range, not the range passed in.
        /// </summary>
        private static Range ReadWriteRange(SimpleXml xml, string name, Range range)
        {
            SimpleXml node;
            Range res = new Range();
            // When the child is found, Min and Max each fall back separately to the passed range;
            // for example, a node holding only Min 100 with a passed range of 0 to 50 gives 100 to
            // 50.
            if (xml.LevelDown(name, out node))
            {
                res.Min = node.AttributeDouble("Min", range.Min);
                res.Max = node.AttributeDouble("Max", range.Max);
            }
            return res;
        }

        /// <summary>
        /// CPM and LY are scalar elements, and each depth mark is one Mark element holding an
        /// integer index.
        /// </summary>
        private static void ReadWriteMarks(SimpleXml xml, DepthMarks marks)
        {
            marks.Cpm = xml.InnerDouble("CPM", marks.Cpm);
            marks.Ly = xml.InnerDouble("LY", marks.Ly);

            if (xml.IsWriting)
            {
                foreach (int index in marks.GetIndexes())
                {
                    xml.AddIntNode("Mark", index);
                }
            }
            else
            {
                foreach (SimpleXml node in xml.Nodes("Mark"))
                {
                    // Text that does not parse goes through Str.ToInt with 0 passed as the
                    // fallback.
                    marks.Add(Str.ToInt(node.Text, 0));
                }
            }
        }

        #endregion

        #region CurveData

        /// <summary>
        /// Чтение данных кривой из двоичного массива float
        /// </summary>
        public static void ReadCurveData(System.IO.Stream stream, CurveData data)
        {
            // ReadSingle takes four bytes per value, so the stream must hold at least data.Count
            // times four bytes; the reader is not disposed, which leaves the stream open for the
            // caller.
            BinaryReader reader = new BinaryReader(stream);
            for (int i = 0; i < data.Count; i++)
                data[i] = reader.ReadSingle();
        }

        /// <summary>
        /// Запись данных кривой в двоичный массив float
        /// </summary>
        public static void WriteCurveData(System.IO.Stream stream, CurveData data)
        {
            // Each sample is written with Write(float), four bytes apiece, in index order.
            BinaryWriter writer = new BinaryWriter(stream);
            // Only indexes inside data.Range are written, so the count read back must match this.
            foreach (int index in data.GetIndexes(data.Range))
                writer.Write(data[index]);
        }

        #endregion

        public static CurveStatus ReadWriteCurveStatus(SimpleXml xml, string name, CurveStatus status)
        {
            try
            {
                // Matching is case-insensitive. An unknown or unreadable name keeps the status
                // passed in.
                return (CurveStatus)Enum.Parse(typeof(CurveStatus), xml.InnerText(name, status.ToString()), true);
            }
            catch (Exception)
            {
                // Enum.Parse throws on a name that matches no member, and that case lands here.
                return status;
            }
        }

        #region Lyth

        public static LythCol ReadLyth(Stream meta, Stream data)
        {
            // The meta root name decides the column type; the image itself comes from the data
            // stream, and a missing Range node yields an empty Range.
            SimpleXml xml = SimpleXml.Load(meta);

            // Only image columns are recognised. Any other root name gives null.
            if (xml.Name == "LythColImage")
                return new LythColImage(Image.FromStream(data), ReadWriteRange(xml, "Range", Range.Null));

            return null;
        }

        public static void WriteLyth(Stream meta, Stream data, LythCol col)
        {
            // The root is always named LythColImage, whatever the type of col, and the range is
            // added before the meta stream is saved.
            SimpleXml xml = SimpleXml.Create("LythColImage");
            ReadWriteRange(xml, "Range", col.Range);
            xml.Save(meta);

            LythColImage imageCol = col as LythColImage;
            if (imageCol != null)
            {
                // A metafile is saved as EMF and a bitmap as PNG. Any other image type leaves the
                // data stream empty.
                Metafile metafile = imageCol.Image as Metafile;
                // Emf.Save writes the metafile form.
                if (metafile != null)
                    Emf.Save(data, metafile);

                Bitmap bitmap = imageCol.Image as Bitmap;
                // A bitmap is saved as PNG, which Image.FromStream in ReadLyth can load back.
                if (bitmap != null)
                    imageCol.Image.Save(data, ImageFormat.Png);
            }
        }

        #endregion
    }
}
