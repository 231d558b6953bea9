/*
 * Converts between strings and numbers, booleans, colors, dash styles, types and string
 * alignments, and offers splitting, joining, padding and placeholder replacement. The parsing
 * methods return a default instead of throwing, except ToType with one argument. Floating-point
 * parsing accepts either a comma or a dot as the decimal separator, chosen through GetNfi.
 * ToString(double) writes with the current culture and ToString(double, int) always writes a dot,
 * so the parsers here can read back either form.
 */
using System;
using System.Globalization;
using System.Drawing.Drawing2D;
using System.Collections.Specialized;

namespace melteNor
{
    public static class Str
    {
        /// <summary>
        /// Returns NaN when the text does not parse; str must not be null, since GetNfi calls
        /// IndexOf on it.
        /// </summary>
        public static Double ToDouble(String str)
        {
            return ToDouble(str, Double.NaN);
        }

        public static Double ToDouble(String str, Double def)
        {
            Double d;
            if (Double.TryParse(str, NumberStyles.Float, GetNfi(str), out d))
                return d;
            else
                return def;
        }

        public static bool IsDouble(String str)
        {
            Double d;
            return Double.TryParse(str, NumberStyles.Float, GetNfi(str), out d);
        }

        public static bool IsInt(String str)
        {
            Int32 d;
            return Int32.TryParse(str, out d);
        }

        public static Single ToFloat(String str)
        {
            return ToFloat(str, Single.NaN);
        }

        public static Single ToFloat(String str, Single def)
        {
            Single d;
            if (Single.TryParse(str, NumberStyles.Float, GetNfi(str), out d))
                return d;
            else
                return def;
        }

        /// <summary>
        /// Integer parsing uses the current culture and accepts no decimal part, so "3.0" gives
        /// def.
        /// </summary>
        public static Int32 ToInt(String str, Int32 def)
        {
            Int32 d;
            if (Int32.TryParse(str, out d))
                return d;
            else
                return def;
        }

        public static Int64 ToInt64(String str, Int64 def)
        {
            Int64 d;
            if (Int64.TryParse(str, out d))
                return d;
            else
                return def;
        }

        /// <summary>
        /// Accepts the forms ColorTranslator.FromHtml understands, such as "#FF0000" or a color
        /// name, and forces alpha to 255; any parse exception yields def.
        /// </summary>
        public static System.Drawing.Color ToColor(String str, System.Drawing.Color def)
        {
            try
            {
                System.Drawing.Color c = System.Drawing.ColorTranslator.FromHtml(str);
                return System.Drawing.Color.FromArgb(255, c.R, c.G, c.B);
            }
            catch (Exception)
            {
                return def;
            }
        }

        public static bool ToBool(String str, bool def)
        {
            Boolean b;
            if (Boolean.TryParse(str, out b))
                return b;
            else
                return def;
        }

        /// <summary>
        /// Enum.Parse is case-sensitive and also takes numeric text, so "Dash" and "1" both give
        /// Dash; unknown names give Solid.
        /// </summary>
        public static DashStyle ToDashStyle(String str)
        {
            if (str == "")
                return DashStyle.Solid;
            try
            {
                return (DashStyle)Enum.Parse(typeof(DashStyle), str);
            }
            catch (Exception)
            {
                return DashStyle.Solid;
            }
        }

        /// <summary>
        /// Resolves names within the System namespace, ignoring case, so "double" gives
        /// System.Double; this overload throws when nothing matches. ToString(Type) writes Name,
        /// which round-trips for System types.
        /// </summary>
        public static System.Type ToType(String str)
        {
            return Type.GetType("System." + str, true, true);
        }

        public static System.Type ToType(String str, System.Type def)
        {
            Type type = Type.GetType("System." + str, false, true);
            if (type != null)
                return type;
            else
                return def;
        }

        /// <summary>
        /// Chooses the decimal separator by whether the text contains a comma, so "3,5" and "3.5"
        /// both parse as 3.5.
        /// </summary>
        public static NumberFormatInfo GetNfi(String str)
        {
            NumberFormatInfo nfi = new NumberFormatInfo();
            int pos = str.IndexOf(',');
            if (pos >= 0)
                nfi.NumberDecimalSeparator = ",";
            else
                nfi.NumberDecimalSeparator = ".";
            return nfi;
        }

        /// <summary>
        /// Rounds to a multiple of 1E-5 with Math.Round, which sends halves to even, then formats
        /// with the current culture. For example, 0.1234567 becomes about 0.12346. NaN gives an
        /// empty string.
        /// </summary>
        public static String ToString(double val)
        {
            if (Double.IsNaN(val))
                return "";

            const double eps = 1E-5;
            val = Math.Round(val / eps) * eps;
            return val.ToString();
        }

        /// <summary>
        /// Writes fixed decimals with a dot and no group separators: (1234.5, 2) gives "1234.50",
        /// and NaN gives an empty string.
        /// </summary>
        public static String ToString(double val, int precision)
        {
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";
            nfi.NumberGroupSeparator = "";
            nfi.NumberDecimalDigits = precision;
            nfi.NaNSymbol = "";
            return val.ToString("N", nfi);
        }

        public static String ToString(bool value)
        {		
            return value.ToString();
        }

        public static String ToString(int value)
        {
            return value.ToString();
        }

        public static String ToString(long value)
        {
            return value.ToString();
        }

        public static String ToString(System.Drawing.Color value)
        {
            return System.Drawing.ColorTranslator.ToHtml(value);
        }

        public static String ToString(Type type)
        {
            return type.Name;
        }

        /// <summary>
        /// Right-pads with spaces up to pad characters; longer text is returned whole, never cut.
        /// </summary>
        public static String ToPadString(String str, int pad)
        {
            if (str.Length < pad)
                return str + new String(' ', pad - str.Length);
            else
                return str;
        }

        public static String ToPadString(double value, int pad)
        {
            return ToPadString(ToString(value), pad);
        }

        public static String ToPadString(double value, int pad, int precision)
        {
            return ToPadString(ToString(value, precision), pad);
        }

        public static String[] ToStrings(double[] values)
        {
            string[] strs = new string[values.Length];
            for (int i = 0; i < strs.Length; i++)
                strs[i] = ToString(values[i]);
            return strs;
        }

        public static System.Drawing.StringAlignment ToStringAlignment(String value, System.Drawing.StringAlignment def)
        {
            switch (value)
            {
                case "Left":
                case "Top":
                    return System.Drawing.StringAlignment.Near;
                case "Center":
                    return System.Drawing.StringAlignment.Center;
                case "Right":
                case "Bottom":
                    return System.Drawing.StringAlignment.Far;
                default:
                    return def;
            }
        }

        public static String ToString(System.Drawing.StringAlignment value, bool horz)
        {
            if (horz)
            {
                if (value == System.Drawing.StringAlignment.Near)
                    return "Left";
                if (value == System.Drawing.StringAlignment.Far)
                    return "Right";
            }
            else
            {
                if (value == System.Drawing.StringAlignment.Near)
                    return "Top";
                if (value == System.Drawing.StringAlignment.Far)
                    return "Bottom";
            }
            return "Center";
        }

        /// <summary>
        /// Each float widens to double, so it goes through ToString(double) with its rounding and
        /// NaN handling.
        /// </summary>
        public static String[] ToStrings(float[] values)
        {
            string[] strs = new string[values.Length];
            for (int i = 0; i < strs.Length; i++)
                strs[i] = ToString(values[i]);
            return strs;
        }

        public static String[] ToStrings(int[] values)
        {
            string[] strs = new string[values.Length];
            for (int i = 0; i < strs.Length; i++)
                strs[i] = values[i].ToString();
            return strs;
        }

        /// <summary>
        /// A space delimiter drops empty pieces, so runs of spaces collapse: "a  b" gives ["a",
        /// "b"]. With "," the text "a,,b" keeps its empty middle piece.
        /// </summary>
        public static String[] Split(string str, string delimiter)
        {
            return Split(str, delimiter, delimiter == " ");
        }

        public static String[] Split(string str, string delimiter, bool removeempty)
        {
            return str.Split(new string[1] { delimiter }, removeempty ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
        }

        public static String Union(String[] items, String delimiter)
        {
            if (items.Length == 0)
                return "";
            string res = items[0];
            for (int i = 1; i < items.Length; i++)
                res += delimiter + items[i];
            return res;
        }

        /// <summary>
        /// Every item, including the last, is padded to numpads before joining.
        /// </summary>
        public static String Union(String[] items, String delimiter, int numpads)
        {
            if (items.Length == 0)
                return "";
            System.Text.StringBuilder res = new System.Text.StringBuilder(ToPadString(items[0], numpads));
            for (int i = 1; i < items.Length; i++)
                res.Append(delimiter).Append(ToPadString(items[i], numpads));
            return res.ToString();
        }

        /// <summary>
        /// Cuts the head off str and returns it: with ";" and "a;b;c" it returns "a" and leaves
        /// "b;c", since the remainder starts one character past the match. Without the delimiter,
        /// the whole text is returned and str becomes empty.
        /// </summary>
        public static String Divide(ref String str, String delimiter)
        {
            if (str == "")
                return "";
            int pos = str.IndexOf(delimiter);
            string res = str;
            if (pos >= 0)
            {
                str = res.Substring(pos + 1);
                return res.Substring(0, pos);
            }
            else
            {
                str = "";
                return res;
            }
        }

        /// <summary>
        /// An empty array counts as all-equal; comparison is ordinal string equality.
        /// </summary>
        public static bool IsAllElementsEquals(String[] items)
        {
            if (items.Length == 0)
                return true;
            string s = items[0];
            foreach (string ss in items)
                if (ss != s) 
                    return false;
            return true;
        }

        /// <summary>
        /// After splitting, the pieces at odd indexes lie between delimiter pairs and are keys.
        /// With "%" and name=Bob, "Hi %name%!" gives "Hi Bob!". "100%%" gives "100%" because an
        /// empty key becomes the delimiter itself. A key missing from values stays as its bare
        /// name, without delimiters.
        /// </summary>
        public static String ReplaceValues(String source, string delimiter, NameValueCollection values)
        {
            string[] items = Split(source, delimiter, false);
            for (int i = 1; i < items.Length; i+=2)
            {
                string key = items[i];
                string val = null;
                if (key == "")
                    val = delimiter; // двойной delimiter заменеть на delimiter
                else
                    val = values.Get(key);
                
                if (val != null)
                    items[i] = val;
            }
            return Union(items, "");
        }

        /// <summary>
        /// Replaces every character the platform forbids in file names, one character kind at a
        /// time.
        /// </summary>
        public static string ReplaceInvalidFileChars(string filename, char newchar)
        {
            char[] inv =System.IO.Path.GetInvalidFileNameChars();
            string res = filename;
            foreach (char c in inv)
                res = res.Replace(c, newchar);
            return res;
        }

        // кодовая страница Russian Windows
        public static System.Text.Encoding Russian = System.Text.Encoding.GetEncoding(1251);
    }
}
