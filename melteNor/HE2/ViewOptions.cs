/*
 * Holds the 2D view's display settings (rounding, curve and grid toggles, and which statistics to
 * show) and reads or writes them through one XML node.
 */
using System.Windows.Forms;

namespace melteNor.HE2
{
    /// <summary>
    /// Класс отвечает за объекты 2Dвид
    /// </summary>
    public class ViewOptions
    {
        public int RoundValue = 2;
        public int RoundDepth = 1;
        public bool PageBreaks = false;
        public bool DepthMarkValues = true;
        public bool CurvePoints = false;
        public bool CurveZeroValue = true;
        public bool CurveZeroDepth = true;
        public bool CurveDepthNet = false;
        public bool CurveValueNet = false;
        public bool CurveFill = true;
        public float RangeBrightness = 0.1f;
        public bool RMS = true;
        public class Statistics
        {
            public bool Min = false;
            public bool Avg = false;
            public bool Max = false;
            public bool Mediana = false;
            public bool Mod = false;
            public bool AvgSquare = false;
            public bool Common = false;

            /// <summary>
            /// True when any of the six statistics is on; Common does not count.
            /// </summary>
            public bool Visible
            {
                get { return Max || Avg || Min || Mediana || Mod || AvgSquare; }
            }

            public int ModCount = 10;
            public bool ModCountAuto = true;
        }
        public Statistics Stat = new Statistics();
        /// <summary>
        /// Each field is passed to the xml helper with its current value and set from the result.
        /// RMS is not among the exchanged fields.
        /// </summary>
        internal void ReadWrite(melteNor.IO.SimpleXml xml)
        {
            PageBreaks = xml.InnerBool("PageBreaks", PageBreaks);
            DepthMarkValues = xml.InnerBool("DepthMarkValues", DepthMarkValues);
            CurvePoints = xml.InnerBool("CurvePoints", CurvePoints);
            CurveZeroValue = xml.InnerBool("CurveZeroValue", CurveZeroValue);
            CurveZeroDepth = xml.InnerBool("CurveZeroDepth", CurveZeroDepth);
            CurveDepthNet = xml.InnerBool("CurveDepthNet", CurveDepthNet);
            CurveValueNet = xml.InnerBool("CurveValueNet", CurveValueNet);
            CurveFill = xml.InnerBool("CurveFill", CurveFill);

            // The statistics flags share the parent's XML node under bare names such as Min and
            // Avg.
            Stat.Min = xml.InnerBool("Min", Stat.Min);
            Stat.Avg = xml.InnerBool("Avg", Stat.Avg);
            Stat.Max = xml.InnerBool("Max", Stat.Max);
            Stat.Mediana = xml.InnerBool("Mediana", Stat.Mediana);
            Stat.Mod = xml.InnerBool("Mod", Stat.Mod);
            Stat.AvgSquare = xml.InnerBool("AvgSquare", Stat.AvgSquare);
            Stat.Common = xml.InnerBool("Common", Stat.Common);
            Stat.ModCount = xml.InnerInt("ModCount", Stat.ModCount);
            Stat.ModCountAuto = xml.InnerBool("ModCountAuto", Stat.ModCountAuto);
            RoundValue = xml.InnerInt("RoundValue", RoundValue);
            RoundDepth = xml.InnerInt("RoundDepth", RoundDepth);
            RangeBrightness = xml.InnerFloat("RangeBrightness", RangeBrightness);
        }
    }
}
