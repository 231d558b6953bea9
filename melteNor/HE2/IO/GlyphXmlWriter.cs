/*
 * Turns a glyph tree into XML by visiting each glyph. The constructor creates a root element named
 * for the top glyph's kind, and Accept then calls the matching Visit method. That method writes
 * the glyph's fields through the shared GlyphParser routines and goes on into its children, and
 * Save stores the result.
 */
using System.IO;
using melteNor.IO;
using melteNor.HE2.Print;

namespace melteNor.HE2.IO
{
    public class GlyphXmlWriter : GlyphVisitor
    {
        /// <summary>
        /// The element currently being written; it moves down into each child node and back, so
        /// every Visit method writes into its own glyph's element.
        /// </summary>
        SimpleXml xml;

        public static void Write(string path, Glyph glyph)
        {
            GlyphXmlWriter writer = new GlyphXmlWriter(glyph);
            glyph.Accept(writer);
            writer.Save(path);
        }

        public static void Write(Stream stream, Glyph glyph)
        {
            GlyphXmlWriter writer = new GlyphXmlWriter(glyph);
            glyph.Accept(writer);
            writer.Save(stream);
        }

        public GlyphXmlWriter(Glyph glyph)
        {
            // Accept must then be called on this same glyph, as Write does, so its fields fill the
            // root element.
            xml = SimpleXml.Create(GlyphID.ToString(glyph));
        }

        /// <summary>
        /// Each child gets its own element named by its glyph kind; the writer descends into it and
        /// then returns to the parent element.
        /// </summary>
        protected override void VisitChilds(Glyph glyph)
        {
            foreach (Glyph o in glyph.GetChilds())
            {
                xml = xml.AddNode(GlyphID.ToString(o));
                o.Accept(this);
                // Without this step the next sibling would be nested inside the previous one
                // instead of sitting beside it.
                xml = xml.LevelUp();
            }
        }

        public override void VisitPage(PrintPage page)
        {
            GlyphParser.ReadWritePage(xml, page);
            // Rulers are written as Ruller elements, which the reader picks up by name, separately
            // from the child glyphs.
            foreach (PrintRuller o in page.Rullers)
                GlyphParser.ReadWriteRuller(xml.AddNode("Ruller"), o);
            VisitChilds(page);
        }

        public override void VisitHead(PrintHead head)
        {
            GlyphParser.ReadWriteHead(xml, head);
            VisitChilds(head);
        }

        public override void VisitText(PrintTextBox text)
        {
            GlyphParser.ReadWriteText(xml, text);
            VisitChilds(text);
        }

        public override void VisitCurves(PrintCurveList curves)
        {
            GlyphParser.ReadWriteCurveList(xml, curves);
            VisitChilds(curves);
        }

        public override void VisitCurve(PrintCurve curve)
        {
            GlyphParser.ReadWriteCurve(xml, curve);
            VisitChilds(curve);
        }

        public override void VisitCurveScale(PrintCurveScale scale)
        {
            GlyphParser.ReadWriteCurveScale(xml, scale);
            VisitChilds(scale);
        }

        public void Save(Stream stream)
        {
            xml.Save(stream);
        }

        public void Save(string path)
        {
            xml.Save(path);
        }

    }
}
