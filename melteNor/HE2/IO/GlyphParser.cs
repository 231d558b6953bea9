/*
 * Moves glyph properties between a SimpleXml node and print glyph objects, with one method per
 * glyph kind. Every property follows the same pattern: its current value is passed as the second
 * argument to a SimpleXml accessor, and the returned value is assigned back, so the current value
 * is the fallback given to the accessor. The type-specific methods call ReadWriteGlyph for the
 * shared bounds and pen. The XML reader calls these methods as it walks the tree.
 */
using System;
using System.Windows.Forms;
using melteNor;
using melteNor.IO;
using System.Drawing;
using melteNor.HE2.Print;


namespace melteNor.HE2.IO
{
    public static class GlyphParser
    {
        public static void ReadWritePage(SimpleXml xml, PrintPage page)
        {
            ReadWriteGlyph(xml, page);
            page.Name = xml.InnerText("Name", page.Name);
            // The results of these three calls are discarded, so the application name, version and
            // creation time never change the page; Created is given the current clock time.
            xml.InnerText("Application", "Hole Editor 2");
            xml.InnerText("Version", HEdit2.VersionString);
            xml.InnerText("Created", DateTime.Now.ToString());
        }

        public static void ReadWriteGlyph(SimpleXml xml, Glyph glyph)
        {
            glyph.Bounds = xml.RectF("Bounds", glyph.Bounds);
            glyph.Pen = xml.Pen("Pen", glyph.Pen);
        }

        public static void ReadWriteHead(SimpleXml xml, PrintHead head)
        {
            head.Locked = xml.InnerBool("Locked", head.Locked);
            ReadWriteGlyph(xml, head);
        }

        public static void ReadWriteText(SimpleXml xml, PrintTextBox text)
        {
            ReadWriteGlyph(xml, text);
            text.SourceText = xml.InnerText("Text", text.SourceText);
            text.Font = xml.Font("Font", text.Font);
            text.Border = xml.InnerBool("Border", text.Border);
            text.Format = xml.StringFormat("Format", text.Format);
            text.Pen.Color = xml.InnerColor("Color", text.Pen.Color);
            text.AutoSize = xml.InnerBool("AutoSize", text.AutoSize);
            text.MoveHorz = xml.InnerBool("MoveHorz", text.MoveHorz);
            text.MoveVert = xml.InnerBool("MoveVert", text.MoveVert);
        }

        public static void ReadWriteCurveList(SimpleXml xml, PrintCurveList curves)
        {
            ReadWriteGlyph(xml, curves);
            curves.Scale = xml.InnerInt("Scale", curves.Scale);
            curves.AutoSize = xml.InnerBool("AutoSize", curves.AutoSize);
            
            // Обратная совместимость, старый формат 
            curves.HorzLines.Pen = xml.Pen("HorzLines", curves.HorzLines.Pen);
            // The result for "Step" becomes the fallback for "HorzLinesStep" below, so the step
            // passes through both keys in turn and the later call decides the final value.
            curves.HorzLines.Step = xml.InnerFloat("Step", curves.HorzLines.Step);

            // Обратная совместимость: новый формат
            curves.HorzLines.Step = xml.InnerFloat("HorzLinesStep", curves.HorzLines.Step);

            curves.VertLines.Pen = xml.Pen("VertLines", curves.VertLines.Pen);
            curves.VertLines.Step = xml.InnerFloat("VertLinesStep", curves.VertLines.Step);

            curves.LeftMargin = xml.InnerFloat("LeftMargin", curves.LeftMargin);
            curves.Font = xml.Font("Font", curves.Font);
            curves.ShowFill = xml.InnerBool("ShowFill", curves.ShowFill);
            SimpleXml range;
            // Min and Max are attributes on the Range child, not child elements. The range is
            // copied into a local, changed, and assigned back through the Range property so that
            // its setter runs.
            if (xml.LevelDown("Range", out range))
            {
                Range r = curves.Range;
                r.Min = range.AttributeDouble("Min", r.Min);
                r.Max = range.AttributeDouble("Max", r.Max);
                curves.Range = r;
            }
        }

        public static void ReadWriteCurve(SimpleXml xml, PrintCurve curve)
        {
            ReadWriteGlyph(xml, curve);
            curve.Dimension = xml.InnerFloat("Dimension", curve.Dimension);
            curve.LogBase = xml.InnerInt("LogBase", curve.LogBase);
            // The result is discarded, so a curve's ID is never changed here; the XML reader reads
            // the ID separately before it constructs the PrintCurve.
            xml.InnerInt("ID", curve.Curve.ID);
            SimpleXml range;
            if (xml.LevelDown("Range", out range))
            {
                Range r = curve.Range;
                r.Min = range.AttributeDouble("Min", r.Min);
                r.Max = range.AttributeDouble("Max", r.Max);
                curve.Range = r;
            }
        }

        public static void ReadWriteCurveScale(SimpleXml xml, PrintCurveScale scale)
        {
            scale.Font = xml.Font("Font", scale.Font);
            scale.MarkStep = xml.InnerFloat("Step", scale.MarkStep);
            scale.NoZero = xml.InnerBool("NoZero", scale.NoZero);
            ReadWriteGlyph(xml, scale);
        }

        public static void ReadWriteRuller(SimpleXml xml, PrintRuller ruller)
        {
            // The ruler position is held in X and Y attributes of the node itself rather than in
            // child elements; the point is copied, both coordinates are updated, and it is
            // assigned back through Position.
            PointF p = ruller.Position;
            p.X = xml.AttributeFloat("X", p.X);
            p.Y = xml.AttributeFloat("Y", p.Y);
            ruller.Position = p;
        }
    }
}
