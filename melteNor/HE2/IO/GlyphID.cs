/*
 * Maps each print glyph type to the fixed tag string used as its XML element name, so element
 * names and the reader's matching come from the same constants; any other type throws.
 */
using System;
using melteNor.HE2.Print;

namespace melteNor.HE2.IO
{
    public static class GlyphID
    {
        public const string Page = "PAGE";
        public const string Head = "HEAD";
        public const string Text = "TEXTBOX";
        public const string Curves = "CURVES";
        public const string Curve = "CURVE";
        public const string CurveScale = "CURVESCALE";

        public static string ToString(Glyph glyph)
        {
            // The runtime type is compared exactly, so a subclass of a listed glyph class matches
            // none of the checks and throws.
            return ToString(glyph.GetType());
        }

        public static string ToString(Type type)
        {
            if (type == typeof(PrintPage)) return Page;
            if (type == typeof(PrintHead)) return Head;
            if (type == typeof(PrintTextBox)) return Text;
            if (type == typeof(PrintCurveList)) return Curves;
            if (type == typeof(PrintCurve)) return Curve;
            if (type == typeof(PrintCurveScale)) return CurveScale;
            throw new Exception("Неизвестный тип объекта");
        }
    }
}
