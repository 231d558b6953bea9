/*
 * Loads a glyph tree from XML by visiting the target glyph. Each Visit method fills the visited
 * glyph from the node the xml field points at, then creates glyphs for that node's child elements
 * and visits them in turn. The xml field is a cursor shared by the whole walk: ReadChilds moves it
 * to a child before the child's visit and moves it back up with LevelUp afterwards. Read rejects
 * XML whose root element name is not the target's tag.
 */
using System;
using System.IO;
using melteNor.IO;
using melteNor.HE2.Print;

namespace melteNor.HE2.IO
{
    public class GlyphXmlReader : GlyphVisitor
    {
        SimpleXml xml;

        public static void Read(string path, Glyph glyph)
        {
            using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                Read(stream, glyph);
                stream.Close();
            }
        }

        public static void Read(Stream stream, Glyph glyph)
        {
            Read(SimpleXml.Load(stream), glyph);
        }
        

        public static void Read(SimpleXml xml, Glyph glyph)
        {
            if (xml.Name != GlyphID.ToString(glyph))
                throw new UserException(String.Format("Файл содержит данные {0} и не может быть загружен в {1}", xml.Name, GlyphID.ToString(glyph)));
            // Clearing first means the loaded children replace whatever the glyph held, instead of
            // being added to it.
            glyph.Clear();
            GlyphXmlReader reader = new GlyphXmlReader(xml);
            glyph.Accept(reader);
        }

        private GlyphXmlReader(SimpleXml xml)
        {
            this.xml = xml;
        }

        public override void VisitPage(PrintPage page)
        {
            GlyphParser.ReadWritePage(xml, page);
            PrintRuller r;
            // Ruller elements are read here because ReadChilds has no case for them and skips
            // them.
            foreach (SimpleXml o in xml.Nodes("Ruller"))
            {
                r = new PrintRuller();
                GlyphParser.ReadWriteRuller(o, r);
                page.Rullers.Add(r);
            }
            ReadChilds(page);
        }

        public override void VisitHead(PrintHead head)
        {
            GlyphParser.ReadWriteHead(xml, head);
            ReadChilds(head);
        }

        public override void VisitText(PrintTextBox text)
        {
            GlyphParser.ReadWriteText(xml, text);
            ReadChilds(text);
        }

        public override void VisitCurve(PrintCurve curve)
        {
            GlyphParser.ReadWriteCurve(xml, curve );
            ReadChilds(curve);
        }

        public override void VisitCurves(PrintCurveList curves)
        {
            GlyphParser.ReadWriteCurveList(xml, curves);
            ReadChilds(curves);
        }

        public override void VisitCurveScale(PrintCurveScale scale)
        {
            GlyphParser.ReadWriteCurveScale(xml, scale);
            ReadChilds(scale);
        }

        private void ReadChilds(Glyph parent)
        {
            Glyph g;
            int id;
            // Nodes() is evaluated once, before the loop starts, so reassigning the xml cursor
            // inside the loop does not change which children are enumerated.
            foreach (SimpleXml o in xml.Nodes())
            {
                g = null;
                switch (o.Name)
                {
                    case GlyphID.Head: g = parent.Add(new PrintHead()); break;
                    case GlyphID.Text: g = parent.Add(new PrintTextBox()); break;
                    case GlyphID.Curves: g = parent.Add(new PrintCurveList()); break;
                    case GlyphID.CurveScale: g = parent.Add(new PrintCurveScale()); break;
                    // The PrintCurve constructor needs the ID along with the parent's document, so
                    // the ID is read from the child node before the glyph exists; 0 is passed as
                    // the fallback.
                    case GlyphID.Curve: id = o.InnerInt("ID", 0); g = parent.Add(new PrintCurve(parent.Document, id)); break;
                }
                // An element with an unknown name leaves g null, and it is skipped together with
                // its subtree.
                if (g != null)
                {
                    xml = o;
                    g.Accept(this);
                    xml = xml.LevelUp();
                }
            }
        }
    }
}
