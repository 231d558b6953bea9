/*
 * Print glyph that draws one data curve. At construction it takes pen colour, dash style, scale,
 * log base and horizontal position from the curve's options, and SaveDefaults writes them back.
 * Value2Mm and MmToValue convert between curve values and millimetres across the page, either
 * linearly or on a log scale. Depth-to-millimetre conversion is handed to the parent
 * PrintCurveList. The caption and scale are child glyphs, found by type.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using melteNor.HE2.Data;

namespace melteNor.HE2.Print {
	public class PrintCurve : Glyph {

		Curve _curve;
		int _logbase;
		float _dimension = 10f;
		/// <summary>
		/// Range.Null means "no explicit range"; VisibleRange then falls back to the data's own
		/// range.
		/// </summary>
		Range _range = Range.Null;

		/// <summary>
		/// Throws if the document holds no curve with this ID.
		/// </summary>
		public PrintCurve(Document document, int id) {
			Curve crv = document.Curves.GetByID(id);
			if (crv == null)
				throw new Exception(String.Format("Кривая ID={0} не найдена", id));
			Init(crv);
		}

		public PrintCurve(Curve crv) {
			if (crv == null)
				throw new Exception(@"Curve for pae not defined");
			Init(crv);
		}

		void Init(Curve crv) {
			_curve = crv;
			Pen.Color = crv.Pen.Color;
			Pen.DashStyle = crv.Options.Style;
			Dimension = crv.Options.PrintValuesPerCm;
			LogBase = crv.Options.LogBase;
			_bounds.X = crv.Options.PrintPosition;
		}

		public override void Accept(GlyphVisitor visitor) {
			visitor.VisitCurve(this);
		}

		/// <summary>
		/// The source is cast with as, so it must be a PrintCurve; otherwise the field reads fail
		/// on null.
		/// </summary>
		public override void Assign(Glyph source) {
			PrintCurve crv = source as PrintCurve;
			_dimension = crv._dimension;
			_logbase = crv._logbase;
			_range = crv._range;
			base.Assign(source);
		}

		public Curve Curve {
			get { return _curve; }
		}

		public int ID {
			get { return _curve.ID; }
		}

		public Range Range {
			get {
				return _range;
			}
			set {
				_range = value;
			}
		}
		public Range VisibleRange {
			get {
				if (Range.IsNull)
					return Curve.Data.Range;
				else
					return Range;
			}
		}

				public int LogBase {
			get { return _logbase; }
			set { _logbase = value; }
		}

		/// <summary>
		/// Values that are zero or negative are ignored, so the divisions in the conversions never
		/// divide by zero.
		/// </summary>
		public float Dimension {
			get { return _dimension; }
			set {
				if (value > 0f)
					_dimension = value;
			}
		}

		/// <summary>
		/// Passing the pen to the text child keeps the caption the same colour and style as the
		/// line.
		/// </summary>
		public override Pen Pen {
			get {
				return base.Pen;
			}
			set {
				base.Pen = value;
				if (Text != null)
					Text.Pen = value;
			}
		}

		#region GlyphClasses
		public override string ToString() {
			return Curve.Alias;
		}

		/// <summary>
		/// Returns the first PrintTextBox child, or null when there is none.
		/// </summary>
		public PrintTextBox Text {
			get {
				foreach (Glyph child in GetChilds()) {
					if (child is PrintTextBox)
						return child as PrintTextBox;
				}
				return null;
			}
		}
		public PrintCurveScale Scale {
			get {
				foreach (Glyph child in GetChilds()) {
					if (child is PrintCurveScale)
						return child as PrintCurveScale;
				}
				return null;
			}
		}

		public PrintCurveList ParentList {
			get { return _parent as PrintCurveList; }
		}


		#endregion


		#region Convert

		/// <summary>
		/// In linear mode Dimension is values per centimetre: Dimension 10 and value 25 give Left +
		/// 25 mm. In log mode Dimension is centimetres per power of the base: base 10, Dimension 2
		/// and value 100 give Left + 2·2·10 = 40 mm. Values that are zero or negative sit at the
		/// left edge.
		/// </summary>
		public float Value2Mm(float value) {
			if (_logbase > 1) {
				if (value > 0)
					return Bounds.Left + (float)Math.Log(value, _logbase) * Dimension * 10;
				else
					return Bounds.Left;
            }
            return Bounds.Left + value * 10 / Dimension;
		}


		/// <summary>
		/// Inverse of Value2Mm. In log mode an exponent of 13 or more returns 0 instead of a power.
		/// Example, linear: 25 mm right of Left with Dimension 10 gives 25.
		/// </summary>
		public float MmToValue(float mm) {
			if (_logbase > 1) {
				float v = (mm - Bounds.Left) / (Dimension*10);
				if (v < 13f)
					return (float)Math.Pow(_logbase, v);
				return 0;
			}
            return (mm - Bounds.Left)  *Dimension / 10;
        }

		public float Depth2Mm(double depth) {
			return ParentList.Depth2Mm(depth);
		}
		#endregion


		/// <summary>
		/// Resets the box to 10×10 at the top while keeping its left edge, then lets the parent
		/// recompute its layout.
		/// </summary>
		public override void Update() {
			_bounds = new RectangleF(_bounds.Left, 0f, 10f, 10f);
			if (Parent != null)
				Parent.Update();
		}

		public override void SaveDefaults() {
			Curve.Options.PrintPosition = Bounds.X;
			Curve.Options.PrintValuesPerCm = Dimension;
			Curve.Options.Style = Pen.DashStyle;
			Curve.Options.LogBase = LogBase;
		}
	}
}
