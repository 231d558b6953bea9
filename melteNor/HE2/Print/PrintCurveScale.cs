/*
 * Draws the printed value scale of one curve. Its pen, dimension and saved defaults all go through
 * the parent, so the scale works only when Parent is a PrintCurve. Drawing is delegated to the
 * visitor's VisitCurveScale, and SaveDefaults writes the width, mark step and no-zero flag into
 * the curve's options.
 */
namespace melteNor.HE2.Print {
	public class PrintCurveScale : Glyph, IGlyphFont {
		private float _markstep = 20;
		private System.Drawing.Font _font = new System.Drawing.Font("Arial", 10);
		private bool _nozero = false;

		public PrintCurveScale() {

		}

		public float MarkStep {
			get { return _markstep; }
			set { _markstep = value; }
		}

		#region IGlyphFont Members

		public System.Drawing.Font Font {
			get { return _font; }
			// The setter stores a clone, so the scale owns its Font instance.
			set { _font = (System.Drawing.Font)value.Clone(); }
		}

		public System.Drawing.Color FontColor {
			get { return Pen.Color; }
			set { Pen.Color = value; }
		}

		#endregion

		public bool NoZero {
			get { return _nozero; }
			set { _nozero = value; }
		}

		public override void Accept(GlyphVisitor visitor) {
			visitor.VisitCurveScale(this);
		}

		/// <summary>
		/// The source must be a PrintCurveScale. For any other glyph the cast gives null, and
		/// reading MarkStep then throws.
		/// </summary>
		public override void Assign(Glyph source) {
			PrintCurveScale scale = source as PrintCurveScale;
			MarkStep = scale.MarkStep;
			NoZero = scale.NoZero;
			Font = (System.Drawing.Font)scale.Font.Clone();
			base.Assign(source);
		}

		/// <summary>
		/// In no-zero mode the width becomes two mark steps, so a step of 20 gives 40. Otherwise
		/// the width is kept and the left edge is reset to 0.
		/// </summary>
		public override void Update() {
			if (NoZero) {
				_bounds.Width = MarkStep * 2;
			} else {
				_bounds.X = 0;
			}
		}

		/// <summary>
		/// The pen is shared with the parent curve, so changing it here also changes the curve's
		/// line pen.
		/// </summary>
		public override System.Drawing.Pen Pen {
			get {
				return Curve.Pen;
			}
			set {
				Curve.Pen = value;
			}
		}

		public override void SaveDefaults() {
			Curve.Curve.Options.PrintScaleWidth = this.Bounds.Width;
			Curve.Curve.Options.PrintMarkStep = this.MarkStep;
			Curve.Curve.Options.PrintNoZero = this.NoZero;
			base.SaveDefaults();
		}

		public PrintCurve Curve {
			get { return Parent as PrintCurve; }
		}

		public string Dimension {
			get { return Curve.Curve.Dimension; }
		}
	}
}
