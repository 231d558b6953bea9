/*
 * Reads and writes the native document format, which is a container of named streams. Fixed
 * streams hold the version, header values, user marks, user ranges and an optional lithology pair.
 * A CURVES XML index holds each curve's metadata and names the stream with its samples. An
 * optional PAGES index names one stream per print page. OpenFile follows whatever names it finds,
 * while SaveFile names data and page streams by position (DATA0, PAGE0, ...). Both set the
 * document's file name only after the rest of the work has finished.
 */
using System;
using System.IO;
using melteNor;
using melteNor.UI;
using melteNor.IO;
using melteNor.HE2.IO;
using melteNor.HE2.Data;
using melteNor.HE2.UI;
using melteNor.HE2.Print;

namespace melteNor.HE2.IO
{
    public class HlxAdapter : FileAdapter
    {
        /// <summary>
        /// Stream names shared by reading and writing; OpenFile uses matching string literals
        /// rather than these fields, so a rename must change both.
        /// </summary>
        public static string IDVersion = "VERSION";
        public static string IDValues = "VALUES";
        public static string IDCurves = "CURVES";
        public static string IDPrint = "PAGES";

        public HlxAdapter()
            : base("Hole editor 2 file", ".hlx", AdapterCaps.All)
        { }

        #region Методы базового класса

        public override Document OpenFile(string filename)
        {
            StreamList list = new StreamList(filename);

            Document doc = new Document();

            // USERMARKS and USERRANGES are read without a Contains check, unlike LYTH and PAGES.
            HlxParser.ReadVersion(list["VERSION"]);
            HlxParser.ReadValueCollection(list["VALUES"], doc.Values);
            HlxParser.ReadUserMarks(list["USERMARKS"], doc.Marks);
            HlxParser.ReadUserRanges(list["USERRANGES"], doc.Ranges);
            if (list.Contains("LYTH"))
            {
                doc.Lyth = HlxParser.ReadLyth(list["LYTH"], list["LYTHDATA"]);
            }

            SimpleXml curveList = SimpleXml.Load(list["CURVES"]);

            foreach (SimpleXml section in curveList.Nodes("Curve"))
            {
                Data.Curve curve = new Data.Curve(
                    section.InnerInt("ID", 0),
                    section.InnerText("Name", ""));
                // The same call in SaveFile writes the metadata, so reading and writing share one
                // field mapping.
                HlxParser.ReadWriteCurveMeta(section, curve);
                // The node's Data text names the stream that holds this curve's samples; an empty
                // string is used when the node has none.
                HlxParser.ReadCurveData(list[section.InnerText("Data", "")], curve.Data);
                doc.Curves.Add(curve);
            }

            if (list.Contains("PAGES"))
            {
                SimpleXml pageList = list.GetXmlStream("PAGES");

                foreach (SimpleXml section in pageList.Nodes("Page"))
                {
                    PrintPage page = new PrintPage();
                    // The page joins the document before its glyphs are read from the stream named
                    // by the node's text.
                    doc.Pages.Add(page);
                    GlyphXmlReader.Read(list[section.Text], page);
                }
            }
            doc.FileName = filename;
            return doc;
        }

        public override void SaveFile(string filename, Document doc)
        {
            StreamList list = new StreamList();
            HlxParser.WriteVersion(list.CreateStream(IDVersion));

            HlxParser.WriteValueCollection(list.CreateStream(IDValues), doc.Values);
            HlxParser.WriteUserMarks(list.CreateStream("USERMARKS"), doc.Marks);
            HlxParser.WriteUserRanges(list.CreateStream("USERRANGES"), doc.Ranges);
            
            if (doc.Lyth != null)
            {
                // LYTH and LYTHDATA are written only together, matching the reader, which loads
                // both whenever LYTH exists.
                HlxParser.WriteLyth(list.CreateStream("LYTH"), list.CreateStream("LYTHDATA"), doc.Lyth); 
            }

            SimpleXml curveList = SimpleXml.Create("Curves");
            for (int i = 0; i < doc.Curves.Count; i++)
            {
                // Data stream names come from the curve's position, so stream names from the file
                // that was opened are not kept.
                string dataStreamName = string.Format("DATA{0}", i);
                SimpleXml section = curveList.AddNode("Curve");
                HlxParser.ReadWriteCurveMeta(section, doc.Curves[i]);
                section.InnerText("Data", dataStreamName);
                HlxParser.WriteCurveData(list.CreateStream(dataStreamName), doc.Curves[i].Data);
            }
            curveList.Save(list.CreateStream(IDCurves));

            // PAGES is omitted when there are no pages, and the reader then skips page loading.
            if (doc.Pages.Count > 0)
            {
                SimpleXml pageList = SimpleXml.Create("Pages");
                for (int i = 0; i < doc.Pages.Count; i++)
                {
                    string pageStreamName = string.Format("PAGE{0}", i);
                    pageList.AddTextNode("Page", pageStreamName);
                    GlyphXmlWriter.Write(list.CreateStream(pageStreamName), doc.Pages[i]);
                }
                pageList.Save(list.CreateStream(IDPrint));
            }
            
            list.Save(filename);
            doc.FileName = filename;
        }

        #endregion
    }
}
