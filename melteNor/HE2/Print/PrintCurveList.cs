/*
 * A curve track on a printed page. It maps depth to vertical millimetres at a 1:Scale ratio, holds
 * horizontal and vertical grid-line settings, and sizes itself from its curves. With AutoSize on,
 * each Update sets the range to run from depth 0 to the deepest visible curve end. Through the
 * Range setter, that changes the height and bounds, and the Update is then passed up to the parent
 * glyph.
 */
using System;
using System.Drawing;
using melteNor.HE2.Data;
using System.Drawing.Drawing2D;

namespace melteNor.HE2.Print
{
    public class PrintCurveList : Glyph, IGlyphFont
    {
        double _startdepth = 0;
        public class Marks
        {
            float _step;
            Pen _pen = new Pen(Color.Black, 0.2f);
            public Marks(float step, float width, DashStyle style)
            {
                Step = step;
                _pen = new Pen(Color.Black, width);
                _pen.DashStyle = style;
            }
            /// <summary>
            /// The pen goes through the setter, so the copy gets its own clone.
            /// </summary>
            public Marks(Marks src)
            {
                Step = src.Step;
                Pen = src.Pen;
            }
            public float Step
            {
                get { return _step; }
                set { _step = value; }
            }
            public Pen Pen
            {
                get { return _pen; }
                set { _pen = (Pen)value.Clone(); }
            }
        };
        Marks _horzlines;
        Marks _vertlines;
        bool _showfill = false;
        /// <summary>
        /// The list's own pen and the horizontal marks take the step-line options; the vertical
        /// marks take the curve-step ones.
        /// </summary>
        public PrintCurveList()
        {
            var opts = HEdit2.Options.Print;

            Pen.DashStyle = opts.StepLineStyle;
            Pen.Width = opts.StepLineWidth;

            _horzlines = new Marks(opts.StepSize, opts.StepLineWidth, opts.StepLineStyle);
            _vertlines = new Marks(opts.CurveStepSize, opts.CurveStepWidth, opts.CurveStepStyle);
        }
        public Marks HorzLines
        {
            get { return _horzlines; }
        }
        public Marks VertLines
        {
            get { return _vertlines; }
        }

        int _scale = HEdit2.Options.Print.Scale;
        bool _autosize = true;
        Font _font = new Font("Arial", 12f);
        float _leftmargin = 10f;
        public float LeftMargin
        {
            get { return _leftmargin; }
            set { _leftmargin = value; }
        }
        public bool ShowFill
        {
            get { return _showfill; }
            set { _showfill = value; }
        }
        public override void Accept(GlyphVisitor visitor)
        {
            visitor.VisitCurves(this);
        }
        /// <summary>
        /// The list's own fields are copied before base.Assign. Its Clear and Bounds calls run
        /// Update, so Update then sees the copied scale and AutoSize. The source must be a
        /// PrintCurveList.
        /// </summary>
        public override void Assign(Glyph source)
        {
            var src = source as PrintCurveList;
            _scale = src._scale;
            _startdepth = src._startdepth;
            _autosize = src._autosize;
            Font = src.Font;
            _horzlines = new Marks(src.HorzLines);
            _vertlines = new Marks(src.VertLines);
            _leftmargin = src._leftmargin;
            _showfill = src._showfill;
            base.Assign(source);
        }
        /// <summary>
        /// Преобразовать миллиметры в глубину
        /// </summary>
        public double Mm2Depth(float mm)
        {
            // At Scale 200, 50 mm below the start is 0 + 50*200/1000 = 10 depth units, and
            // Depth2Mm(10) gives 10*1000/200 = 50 back.
            return _startdepth + mm * _scale / 1000f;
        }

        /// <summary>
        /// Преобразовать глубину в миллиметры
        /// </summary>
        public float Depth2Mm(double depth)
        {
            return (float)((depth - _startdepth) * 1000d / _scale);
        }
    
        #region Accessors
        public Font Font
        {
            get { return _font; }
            set { _font = (Font)value.Clone(); }
        }

        public int Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                // Values of zero or less are ignored, which keeps Depth2Mm and the Range height
                // from dividing by zero.
                if (value <= 0) return;
                _scale = value;
                Update();
            }
        }
        public bool AutoSize
        {
            get { return _autosize; }
            set
            {
                _autosize = value;
                Update();
            }
        }
        public Range Range
        {
            get
            {
                // The end depth is derived from the current height, so it follows any change of
                // Height or Scale.
                return new Range(_startdepth, Mm2Depth(Bounds.Height));
            }
            set
            {
                // Setting Bounds runs Update, which with AutoSize sets Range again; this equality
                // check is what ends that round.
                if (Range == value) return;
                _startdepth = value.Min;
                RectangleF bnd = Bounds;
                bnd.Height = (float)(value.Size * 1000d / Scale);
                Bounds = bnd;
            }
        }

        public override void Update()
        {
            if (AutoSize)
            {
                // Starting at 0 means that a list with no curve whose visible maximum exceeds 0
                // gets the range 0..0 and zero height.
                double max = 0;
                foreach (var g in this.GetChilds())
                {
                    var pc = g as PrintCurve;
                    if (pc != null)
                    {
                        double maxvisible = pc.VisibleRange.Max;
                        if (maxvisible > max)
                            max = maxvisible;
                    }
                }

                // AutoSize always restarts the range at depth 0, discarding any start depth set
                // earlier.
                Range = new Range(0, max);
            }
            if (Parent!=null)
                Parent.Update();
        }
        public override string ToString()
        {
            // For Scale 200 this gives the range text followed by " [1:200]".
            return String.Format("{0} [1:{1}]", Range.ToString(), Scale);
        }
        #endregion
    }
}
