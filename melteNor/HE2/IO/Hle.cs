/*
 * Loads and saves a document through a native converter. Load converts the file to a temporary
 * stream-list file, then parses three named streams into the HolData, FavoritesList and PrintData
 * objects. Save builds the same three streams and has the converter produce the output file. Each
 * stream is a CompoundStream32 whose values and nested sub-streams are addressed by integer keys.
 * A list is stored as a count under one key, with its items under a base key plus the item index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using melteNor.IO;

namespace melteNor.HE2.IO
{
    public sealed class Hle
    {
        /// <summary>
        /// These are the names of the three top-level streams in the stream list. They are static
        /// fields rather than constants, so Load and Save use whatever values they hold at the time
        /// of the call.
        /// </summary>
        public static string IDS_HOLDATA = "HOLEDATA";
        public static string IDS_FAVORITES = "PRINTER";
        public static string IDS_PRINT = "PAGE";

        /// <summary>
        /// Key 0 of a compound stream holds an object tag. The CSOBJ values below are the tags that
        /// Write methods store, and HolData, Record, Curve and Marks compare them on Read and throw
        /// on a mismatch.
        /// </summary>
        const int ID_OBJECT = 0;
        const int CSOBJ_DEEPMARKS = 1;
        const int CSOBJ_CURVE = 2;
        const int CSOBJ_RECORD = 3;
        const int CSOBJ_HOLEFILE = 4;
        const int CSOBJ_HEAD = 5;
        const int CSOBJ_TIMEMARKS = 6;
        const int CSOBJ_FAVORITES = 7;
        const int CSOBJ_PRINTHEAD = 8;
        const int CSOBJ_PRINTHEADTEXT = 9;
        const int CSOBJ_PRINTHEADTABLE = 10;
        const int CSOBJ_PRINT = 11;

        #region Занимается загрузкой документов и подготовкой данных
        //прототипы API
        [DllImport("hle_conv.dll", CharSet = CharSet.Ansi, EntryPoint = "hle_Doc2Zsl")]
        extern static int hle_Doc2Zsl(string srcfile, string destfile);

        /// <summary>
        /// Both native functions take ANSI-marshalled file paths and return an int; Hle2ZSL and
        /// ZSL2Hle treat any nonzero return as failure and throw.
        /// </summary>
        [DllImport("hle_conv.dll", CharSet = CharSet.Ansi, EntryPoint = "hle_Zsl2Doc")]
        extern static int hle_Zsl2Doc(string srcfile, string destfile);
        
        /// <summary>
        /// The three sections start as empty defaults, so an Hle made with the parameterless
        /// constructor can be filled in code and then saved.
        /// </summary>
        private Hle.HolData _data = new Hle.HolData();
        private Hle.FavoritesList _favorites = new Hle.FavoritesList();
        private Hle.PrintData _print = new Hle.PrintData();

        public Hle()
        {
        }

        /// <summary>
        /// Loads immediately; if conversion or parsing throws, the constructor throws and no object
        /// is returned.
        /// </summary>
        public Hle(string filename) 
        {
            Load(filename);
        }

        public Hle.HolData Data { get { return _data; } }
        public Hle.FavoritesList Favorites { get { return _favorites; } }
        public Hle.PrintData Print { get { return _print; } }


        private void Load(string filename)
        {
            string tmpfile = Path.GetTempFileName();
            StreamList zsl;
            // The native converter turns the document into a stream-list file; a nonzero result
            // throws before any section is read, leaving Data, Favorites and Print unchanged, and
            // the temp file is deleted either way.
            try
            {
                Hle2ZSL(filename, tmpfile);
                zsl = new StreamList(tmpfile);
            }
            finally
            {
                File.Delete(tmpfile);
            }
            
            // Sections are read in the order Data, Favorites, Print; the first one that throws
            // stops the rest.
            Data.Read(new CompoundStream32(zsl[IDS_HOLDATA]));
            Favorites.Read(new CompoundStream32(zsl[IDS_FAVORITES]));
            Print.Read(new CompoundStream32(zsl[IDS_PRINT]));
        }

        public void Save(string filename)
        {
            // Each section is written into its own compound stream before anything is copied into
            // the list, so a section that throws leaves no temp file and no output file written.
            StreamList zsl = new StreamList();
            CompoundStream32 data = new CompoundStream32();
            CompoundStream32 favorites = new CompoundStream32();
            CompoundStream32 print = new CompoundStream32();
            Data.Write(data);
            Favorites.Write(favorites);
            Print.Write(print);
            data.Write(zsl.CreateStream(IDS_HOLDATA));
            favorites.Write(zsl.CreateStream(IDS_FAVORITES));
            print.Write(zsl.CreateStream(IDS_PRINT));
            string tmpfile = Path.GetTempFileName();
            zsl.Save(tmpfile);
            // The output file is produced only by the converter from the temp file; if it fails
            // the temp file is still deleted.
            try
            {
                ZSL2Hle(tmpfile, filename);
            }
            finally
            {
                File.Delete(tmpfile);
            }
        }

        #endregion

        #region Перекодирует документ hle в zsl и назад
        private static void Hle2ZSL(string srcfile, string destfile)
        {
            if (hle_Doc2Zsl(srcfile, destfile) != 0)
                throw new Exception("Не удалось Сконверитровать файл " + srcfile);
        }

        private static void ZSL2Hle(string srcfile, string destfile)
        {
            if (hle_Zsl2Doc(srcfile, destfile) != 0)
                throw new Exception("Не удалось Сконверитровать файл " + destfile);
        }
        #endregion

        #region Структура и чтение/запись файла holdata
        public sealed class HolData
        {
            /// <summary>
            /// The head key has the same value as Curve's ID_HEADSTM; the two never clash because
            /// each is looked up in a different compound stream.
            /// </summary>
            const int ID_HEADSTM = 0x0ff0001;
            const int ID_RECORDn = 0x0f05000;
            const int ID_RECCOUNT = 96;
            
            public HeadData Head = new HeadData();
            public List<Record> Records = new List<Record>();


            internal void Read(CompoundStream32 cs)
            {
                if (CSOBJ_HOLEFILE != cs.ValueInt(ID_OBJECT, 0))
                    throw new Exception("It's not a holdata stream");
                Head.Read(cs.ReadCS32(ID_HEADSTM));
                // Clearing first makes a second Read replace the records instead of appending to
                // them.
                Records.Clear();
                // Record i sits under ID_RECORDn + i, so a stored count of 3 reads ID_RECORDn,
                // ID_RECORDn + 1 and ID_RECORDn + 2. The count is read with 0 as the fallback, and
                // it is fetched again on every pass of the loop.
                for (int i = 0; i<cs.ValueInt(ID_RECCOUNT, 0); i++)
                    Records.Add(new Hle.Record(cs.ReadCS32(ID_RECORDn+i)));
                

            }

            internal void Write(CompoundStream32 cs)
            {
                cs.ValueInt(ID_OBJECT, CSOBJ_HOLEFILE);
                CompoundStream32 head = new CompoundStream32();
                Head.Write(head);
                cs.WriteCS32(ID_HEADSTM, head);
                // The count comes from Records.Count, so it matches the number of sub-streams the
                // loop writes under consecutive keys.
                cs.ValueInt(ID_RECCOUNT, Records.Count);
                for (int i = 0; i < Records.Count; i++)
                {
                    CompoundStream32 rec = new CompoundStream32();
                    Records[i].Write(rec);
                    cs.WriteCS32(ID_RECORDn+i, rec);
                }
            }
        }
        #endregion

        #region Структура записи
        public sealed class Record
        {
            const int ID_CURVECOUNT = 80;
            const int ID_CURVEn = 0x0f04000;

            const int ID_NAME = 81;
            const int ID_DIRECT = 82;
            const int ID_SELECTSTRT = 83;
            const int ID_SELECTSTOP = 84;
            const int ID_CSMCOUNT = 85;
            const int ID_CSM = 86;
            const int ID_STATUS = 87;
            const int ID_STARTDEEP = 88;
            
            public RecStatus Status;
            public string Name = "";
            public List<Hle.Curve> Curves = new List<Curve>();

            public enum RecStatus
            {
                Inknown = 0,
                Main = 1,
                Control = 2,
                Calibr = 3,
                Error = 4,
                Print = 5,
                Folder = 6
            }

            public Record()
            {
                
            }

            public Record(CompoundStream32 cs)
            {
                Read(cs);
            }

            internal void Read(CompoundStream32 cs)
            {
                if (CSOBJ_RECORD != cs.ValueInt(ID_OBJECT, 0))
                    throw new Exception("It's not a record stream");
                ReadWrite(cs);
                Curves.Clear();
                // Curves are numbered like records: curve i is the sub-stream at ID_CURVEn + i,
                // for each i below the stored curve count.
                for (int i = 0; i < cs.ValueInt(ID_CURVECOUNT, 0); i++)
                    Curves.Add(new Hle.Curve(cs.ReadCS32(ID_CURVEn + i)));
                
            }

            internal void Write(CompoundStream32 cs)
            {
                cs.ValueInt(ID_OBJECT, CSOBJ_RECORD);
                ReadWrite(cs);
                cs.ValueInt(ID_CURVECOUNT, Curves.Count);
                for (int i = 0; i < Curves.Count; i++)
                {
                    CompoundStream32 curve = new CompoundStream32();
                    Curves[i].Write(curve);
                    cs.WriteCS32(ID_CURVEn + i, curve);
                }
            }

            /// <summary>
            /// Read and Write share this method. Each field goes in as the fallback and is replaced
            /// by what the accessor returns, so both directions use the same keys for Name and
            /// Status.
            /// </summary>
            private void ReadWrite(CompoundStream32 cs)
            {
                this.Name = cs.ValueString(ID_NAME, Name);
                // The stored integer is cast to RecStatus with no range check, so a value outside
                // 0 to 6 becomes an unnamed enum value.
                Status = (RecStatus)cs.ValueInt(ID_STATUS, (int)Status);
            }
        }
        #endregion

        #region Структура кривой
        public sealed class Curve 
        {
            const int ID_DATACOUNT = 32;
            const int ID_DATA = 33;
            const int ID_NAME = 34;
            const int ID_LY = 35;
            const int ID_CPM = 36;
            const int ID_DIMENSION = 37;
            const int ID_INVISIBLEZONES = 38;
            const int ID_INVISIBLECOUNT = 39;
            const int ID_NOZERO = 40;
            const int ID_PRINTINFO = 41;
            const int ID_METHODNAME = 42;
            const int ID_NULL = 43;
            const int ID_CPMCABEL = 44;
            const int ID_DATETIME = 45;
            const int ID_SOURCEDEPTH1=46;
		    const int ID_SOURCEDEPTH2=47;
            const int ID_SPEED=48;
            const int ID_LOG=49;
            const int ID_PACKEDDATA=50;
            const int ID_HEADSTM = 0x0ff0001;
            const int ID_MARKS = 0x0ff0002;

            public double Cpm;
            public string Name = "";
            public string Method = "";
            public string Dimension = "";
            /// <summary>
            /// Ly starts at 10 and Cpm at 0; for a curve built in code, these are the values
            /// ReadWrite hands to the stream.
            /// </summary>
            public double Ly = 10;
            public double[] Data = new double[0];
            public Hle.Marks Marks = new Marks();
            public List<melteNor.Range> InvisibleZones = new List<melteNor.Range>();
            public melteNor.Range SourceDepth = default(melteNor.Range);
            public HeadData Values = new Hle.HeadData();

            public Curve()
            {
            }

            public Curve(CompoundStream32 cs)
            {
                Read(cs);
            }

            internal void Read(CompoundStream32 cs)
            {
                if (CSOBJ_CURVE != cs.ValueInt(ID_OBJECT, 0))
                    throw new Exception("It's not a curve stream");
                // The read order is scalar fields, samples, depth marks, invisible zones and then
                // head values. A tag mismatch in the marks sub-stream throws and stops the
                // remaining steps.
                ReadWrite(cs);
                ReadData(cs.ValueInt(ID_DATACOUNT, 0), cs.ReadStream(ID_DATA));
                Marks.Read(cs.ReadCS32(ID_MARKS));
                ReadInvisibleZones(cs);
                Values.Read(cs.ReadCS32(ID_HEADSTM));
            }

            internal void Write(CompoundStream32 cs)
            {
                cs.ValueInt(ID_OBJECT, CSOBJ_CURVE);
                ReadWrite(cs);
                // Only the sample count goes under ID_DATACOUNT. The samples themselves are raw
                // doubles in the ID_DATA stream, which holds no length of its own.
                cs.ValueInt(ID_DATACOUNT, Data.Length);
                Stream data = new MemoryStream();
                WriteData(data);
                cs.WriteStream(ID_DATA, data);
                cs.WriteCS32(ID_MARKS, Marks.Write());
                WriteInvizibleZones(cs);
                CompoundStream32 head = new CompoundStream32();
                Values.Write(head);
                cs.WriteCS32(ID_HEADSTM, head);
            }

            private void ReadWrite(CompoundStream32 cs)
            {
                Name = cs.ValueString(ID_NAME, Name);
                Method = cs.ValueString(ID_METHODNAME, Method);
                Dimension = cs.ValueString(ID_DIMENSION, Dimension);
                Cpm = cs.ValueDouble(ID_CPM, Cpm);
                Ly = cs.ValueDouble(ID_LY, Ly);
                SourceDepth.Min = cs.ValueDouble(ID_SOURCEDEPTH1, SourceDepth.Min);
                SourceDepth.Max = cs.ValueDouble(ID_SOURCEDEPTH2, SourceDepth.Max);
            }

            private void ReadData(int datacount, Stream stm)
            {
                // The array is replaced, not resized. A count of 4 allocates four doubles and
                // reads 32 bytes, little-endian as BinaryReader always reads; a count of 0 leaves
                // an empty array and reads nothing.
                Data = new double[datacount];
                BinaryReader reader = new BinaryReader(stm);
                for (int i = 0; i < datacount; i++)
                    Data[i] = reader.ReadDouble();
            }

            private void WriteData(Stream stm)
            {
                BinaryWriter writer = new BinaryWriter(stm);
                // Each sample is written as 8 bytes in array order, matching the loop in ReadData.
                foreach (double o in Data)
                {
                    writer.Write(o);
                }
                writer.Flush();
            }

            private void ReadInvisibleZones(CompoundStream32 cs)
            {
                int ivzones = cs.ValueInt(ID_INVISIBLECOUNT, 0);
                // With no zones, the ID_INVISIBLEZONES stream is never opened; WriteInvizibleZones
                // likewise writes no stream for an empty list.
                if (ivzones == 0)
                    return;
                BinaryReader reader = new BinaryReader(cs.ReadStream(ID_INVISIBLEZONES));
                for (int i = 0; i < ivzones; i++)
                {
                    // Zones are appended to InvisibleZones without clearing it first. Each zone
                    // takes 16 bytes, Min then Max, so 3 zones read 48 bytes.
                    melteNor.Range o = melteNor.Range.Null;
                    o.Min = reader.ReadDouble();
                    o.Max = reader.ReadDouble();
                    InvisibleZones.Add(o);
                }
            }

            private void WriteInvizibleZones(CompoundStream32 cs)
            {
                cs.ValueInt(ID_INVISIBLECOUNT, InvisibleZones.Count);
                if (InvisibleZones.Count == 0)
                    return;
                BinaryWriter writer = new BinaryWriter(new MemoryStream());
                foreach (Range o in InvisibleZones)
                {
                    writer.Write(o.Min);
                    writer.Write(o.Max);
                }
                writer.Flush();
                // The memory stream is rewound after writing so that reading it starts at the
                // first zone's bytes.
                writer.BaseStream.Position = 0;
                cs.WriteStream(ID_INVISIBLEZONES, writer.BaseStream);
            }
        }
        #endregion
        #region Хранение глубинимерных меток
        /// <summary>
        /// Depth marks are a list of 32-bit integers kept together with a spacing Step and the
        /// depth of the first mark. Read appends to the list without clearing it.
        /// </summary>
        public sealed class Marks : List<int>
        {
            const int ID_MARKCOUNT = 1;
            const int ID_MARKS = 2;
            const int ID_MARKDEEP = 3;
            const int ID_STEP = 4;
            public double Step = 0.025;
            public double FirstMarkDepth;

            public void Read(CompoundStream32 cs)
            {
                if (cs.ValueInt(ID_OBJECT, 0) != CSOBJ_DEEPMARKS)
                    throw new Exception("Marks stream is invalid");
                this.Step = cs.ValueDouble(ID_STEP, this.Step);
                this.FirstMarkDepth = cs.ValueDouble(ID_MARKDEEP, FirstMarkDepth);
                int markcount = cs.ValueInt(ID_MARKCOUNT, 0);
                // The marks stream is opened only when the count is positive; 5 marks read 20
                // bytes.
                if (markcount > 0)
                {
                    BinaryReader reader = new BinaryReader(cs.ReadStream(ID_MARKS));
                    for (int i = 0; i < markcount; i++)
                        this.Add(reader.ReadInt32());
                }
            }

            public CompoundStream32 Write()
            {
                CompoundStream32 cs = new CompoundStream32();
                cs.ValueInt(ID_OBJECT, CSOBJ_DEEPMARKS);
                cs.ValueDouble(ID_STEP, this.Step);
                cs.ValueDouble(ID_MARKDEEP, FirstMarkDepth);

                // Unlike the invisible zones, the marks stream is written even when the list is
                // empty.
                cs.ValueInt(ID_MARKCOUNT, this.Count);
                BinaryWriter writer = new BinaryWriter(new MemoryStream());
                foreach (int d in this)
                    writer.Write(d);
                writer.Flush();
                cs.WriteStream(ID_MARKS, writer.BaseStream);
                return cs;
            }
        }

        #endregion

        #region Хранит заголовки кривых
        /// <summary>
        /// Holds an ordered list of name/value pairs. Pair i keeps its name at ID_HEADPARAM + i and
        /// its value at ID_HEADVALUE + i, so for i = 2 the keys are ID_HEADPARAM + 2 and
        /// ID_HEADVALUE + 2.
        /// </summary>
        public sealed class HeadData : List<Hle.HeadValue>
        {
            const int ID_HEADVALCOUNT = 17;
            const int ID_HEADVALUE = 0xf00000;
            const int ID_HEADPARAM = 0xf01000;

            public void Add(string name, string value)
            {
                this.Add(new HeadValue(name, value));
            }

            public void Read(CompoundStream32 cs)
            {
                // The list is cleared before the null check, so a missing sub-stream leaves it
                // empty rather than keeping old pairs. Unlike the tagged readers, this one does
                // not check the object tag that Write stores.
                this.Clear();
                if (cs == null)
                    return;
                for (int i = 0; i < cs.ValueInt(ID_HEADVALCOUNT, 0); i++)
                {
                    // Empty strings are the fallbacks. Names are not checked for duplicates, so a
                    // repeated name becomes a separate entry.
                    string name = cs.ValueString(ID_HEADPARAM+i, "");
                    string value = cs.ValueString(ID_HEADVALUE+i, "");
                    this.Add(name, value);
                }
            }

            public void Write(CompoundStream32 cs)
            {
                cs.ValueInt(ID_OBJECT, CSOBJ_HEAD);
                cs.ValueInt(ID_HEADVALCOUNT, Count);
                for (int i = 0; i < Count; i++)
                {
                    cs.ValueString(ID_HEADPARAM + i, this[i].Name);
                    cs.ValueString(ID_HEADVALUE + i, this[i].Value);
                }
            }
        }

        public struct HeadValue
        {
            public string Name;
            public string Value;

            public HeadValue(string name, string value) 
            {
                this.Name = name;
                this.Value = value;
            }
        }

        #endregion

        #region Список избранного
        /// <summary>
        /// Each favorite is a pair of integers stored at ID_FAVRECn + i and ID_FAVCURVEn + i. Read
        /// clears the list first, does not check the object tag, and passes 0 as the fallback for
        /// each field.
        /// </summary>
        public class FavoritesList : List<Hle.Favorite>
        {
            const int ID_FAVCOUNT = 112;
            const int ID_FAVRECn = 0xf06000;
            const int ID_FAVCURVEn = 0xf06500;

            public void Read(CompoundStream32 cs)
            {
                this.Clear();
                for (int i = 0; i < cs.ValueInt(ID_FAVCOUNT, 0); i++)
                {
                    Hle.Favorite f = new Favorite();
                    f.Rec = cs.ValueInt(ID_FAVRECn + i, 0);
                    f.Curve = cs.ValueInt(ID_FAVCURVEn + i, 0);
                    this.Add(f);
                }
            }

            public void Write(CompoundStream32 cs)
            {
                cs.ValueInt(ID_FAVCOUNT, this.Count);
                cs.ValueInt(ID_OBJECT, CSOBJ_FAVORITES);
                for (int i = 0; i < Count; i++)
                {
                    cs.ValueInt(ID_FAVRECn + i, this[i].Rec);
                    cs.ValueInt(ID_FAVCURVEn + i, this[i].Curve);
                }
            }
        }

        public struct Favorite
        {
            public int Rec;
            public int Curve;
        }
        #endregion

        #region Настройки графической печати
        public class PrintData
        {
            const int ID_PRINTHEAD = 0x0a0;
            const int ID_PRINTVERTSCALE = 0x0a1;
		    const int ID_PRINTDIAGRAMMWIDTH = 0x0a5;

            /// <summary>
            /// These are the starting values for a new PrintData; ReadWrite passes them as
            /// fallbacks, and PageWidth is kept under ID_PRINTDIAGRAMMWIDTH.
            /// </summary>
            public int VertScale = 200;
            public int PageWidth = 100;
            public readonly Hle.PrintHeader Head = new PrintHeader();

            public void Read(CompoundStream32 cs)
            {
                ReadWrite(cs);
                // The head sub-stream is optional: when ReadCS32 returns null, Head keeps its
                // current state. Read does not check the object tag.
                CompoundStream32 head = cs.ReadCS32(ID_PRINTHEAD);
                if (head != null)
                    Head.Read(head);
            }

            public void Write(CompoundStream32 cs)
            {
                cs.ValueInt(ID_OBJECT, CSOBJ_PRINT);
                ReadWrite(cs);
                CompoundStream32 head = new CompoundStream32();
                Head.Write(head);
                cs.WriteCS32(ID_PRINTHEAD, head);
            }
 
            /// <summary>
            /// Read and Write share this method, as in Record, so both directions use the same keys
            /// for the two values.
            /// </summary>
            private void ReadWrite(CompoundStream32 cs)
            {
                VertScale = cs.ValueInt(ID_PRINTVERTSCALE, VertScale);
                PageWidth = cs.ValueInt(ID_PRINTDIAGRAMMWIDTH, PageWidth);
            }
        }

        public class PrintHeader
        {
            public int Height = 100;

            public void Read(CompoundStream32 cs)
            {
                
            }

            public void Write(CompoundStream32 cs)
            {
                
            }
        }
        #endregion
    }
    
}
