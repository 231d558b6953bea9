/*
 * Draws a ruler for a numeric range along one axis, with labelled major ticks and short minor
 * ticks, and lets the user pan it by left-dragging and zoom it by right-dragging. Every change to
 * Range goes through its setter, which recomputes the tick steps, raises RangeChanged and
 * repaints. Painting, dragging and double-click all share one linear value-to-pixel mapping, in
 * which Range.Min sits at pixel 0 on the chosen axis.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace melteNor.UI
{
	public partial class ScaleBar : UserControl
	{
		const bool _automode = true;

		Range _range = new Range(0, 100);

		public Range Range
		{
			get { return _range; }
			set
			{
				if (value == _range) return;
				_range = value;
				// A range narrower than .01 is widened to exactly .01 around its center, which
				// keeps Size above zero for the divisions in Value2Px and the drag code.
				if (_range.Size < .01)
				{
					_range = new Range(_range.Center - .005, _range.Center + .005);
				}
				AutoScale();
				OnRangeChanged();
				Invalidate();
			}
		}

		public ScaleBar()
		{
			InitializeComponent();
		}

		public event EventHandler RangeChanged;

		protected virtual void OnRangeChanged()
		{
			if (RangeChanged != null) RangeChanged(this, EventArgs.Empty);
		}

		double _largestep = 10;
		/// <summary>
		/// AutoScale overwrites both steps whenever Range or Orientation is set, so values set here
		/// last only until the next such change.
		/// </summary>
		public double LargeStep { get { return _largestep; } set { _largestep = value; Invalidate(); } }
		double _smallstep = 1.0;
		public double SmallStep { get { return _smallstep; } set { _smallstep = value; Invalidate(); } }
		int _smallmarksize = 4;
		public int SmallMarkSize { get { return _smallmarksize; } set { _smallmarksize = value; Invalidate(); } }
		bool _ismovable = true;
		public bool IsMovable { get { return _ismovable; } set { _ismovable = value; } }
		bool _isscalable = true;
		public bool IsScalable { get { return _isscalable; } set { _isscalable = value; } }
		ScaleOrientation _orientation;
		public ScaleOrientation Orientation
		{
			get { return _orientation; }
			set
			{
				_orientation = value;
				AutoScale();
				Invalidate();
			}
		}

		/// <summary>
		/// Picks a power of ten near the range size, doubles it if the size exceeds twice that
		/// power, and uses a tenth of the result as the major step. For a size of 100: log10 is 2,
		/// the step is 100 and is not doubled, so major is 10 and minor is 1. For 30: log10 1.48
		/// rounds to 1, the step is 10, doubled to 20, so major is 2 and minor is 0.2.
		/// </summary>
		private void AutoScale()
		{
			double range, step;
			range = Range.Size;
			double exp = Math.Round(Math.Log10(range));
			step = Math.Pow(10, exp);
			if (Range.Size > step * 2) step *= 2.0;
			SetSteps(step / 10.0);
		}

		private void SetSteps(double largestep)
		{
			_largestep = largestep;
			_smallstep = largestep / 10.0;
		}

		Point _mousepos = new Point();
		public delegate void ClickHandler(string text, double value);
		public event ClickHandler BarDoubleClick;

		protected override void OnPaint(PaintEventArgs e)
		{
			if (Enabled)
			{
				if (Orientation == ScaleOrientation.Vertical) PaintVertical(e.Graphics);
				else PaintHorizontal(e.Graphics);
				PaintText(e.Graphics);
			}
			else using (Brush bb = new SolidBrush(BackColor)) e.Graphics.FillRectangle(bb, ClientRectangle);
			base.OnPaint(e);
		}

		private void PaintVertical(Graphics g)
		{
			int p;
			string t;
			Brush fb = new SolidBrush(ForeColor);
			Pen fp = new Pen(ForeColor);
			foreach (double d in EnumerateMarks(_largestep))
			{
				p = Value2Px(d, ClientSize.Height);
				t = Str.ToString(d);
				g.DrawLine(fp, 0, p, ClientSize.Width, p);
				g.DrawString(t, Font, fb, 0, p);
			}
			foreach (double d in EnumerateMarks(_smallstep))
			{
				p = Value2Px(d, ClientSize.Height);
				g.DrawLine(fp, 0, p, _smallmarksize, p);
			}
			fb.Dispose();
			fp.Dispose();
		}

		private void PaintHorizontal(Graphics g)
		{
			int p;
			string t;
			Brush fb = new SolidBrush(ForeColor);
			Pen fp = new Pen(ForeColor);
			foreach (double d in EnumerateMarks(_largestep))
			{
				p = Value2Px(d, ClientSize.Width);
				t = Str.ToString(d);
				g.DrawLine(fp, p, 0, p, ClientSize.Height);
				g.DrawString(t, Font, fb, p, 0);
			}
			foreach (double d in EnumerateMarks(_smallstep))
			{
				p = Value2Px(d, ClientSize.Width);
				g.DrawLine(fp, p, 0, p, _smallmarksize);
			}
			fb.Dispose();
			fp.Dispose();
		}

		private void PaintText(Graphics g)
		{
			if (Text == "") return;
			Font font = new Font(Font.FontFamily, Font.Size + 2, Font.Style);
			Brush fb = new SolidBrush(ForeColor);
			Brush bb = new SolidBrush(BackColor);
			RectangleF r = new Rectangle();
			r.Size = g.MeasureString(Text + "1", font);
			g.FillRectangle(bb, r);
			g.DrawString(Text, font, fb, r);
			font.Dispose();
			fb.Dispose();
			bb.Dispose();
		}

		/// <summary>
		/// Starts at Min rounded to the nearest multiple of step, which can lie up to half a step
		/// below Min and so be drawn just outside the control, and stops before Max.
		/// </summary>
		private IEnumerable<double> EnumerateMarks(double step)
		{
			for (double d = Math.Round(Range.Min / step) * step; d < Range.Max; d += step)
			{
				yield return d;
			}
		}

		/// <summary>
		/// For a range of 0..100 and 258 pixels, value 50 gives 0.5 * 258 = 129; Px2Value maps 129
		/// back to 50.
		/// </summary>
		private int Value2Px(double value, int maxpx)
		{
			double t = (value - Range.Min) / Range.Size;
			return (int)(t * maxpx);
		}
		private double Px2Value(int px, int maxpx)
		{
			double t = (double)px / (double)maxpx;
			return Range.Min + t * Range.Size;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (e.Button != MouseButtons.None)
			{
				DoMouseDragging(_mousepos, e.Location, e.Button);
			}
			// Stored on every move so that each drag step uses only the distance since the
			// previous mouse event.
			_mousepos = e.Location;
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if (BarDoubleClick == null) return;
			double v;
			if (Orientation == ScaleOrientation.Horizontal)
				v = Px2Value(e.X, ClientSize.Width);
			else
				v = Px2Value(e.Y, ClientSize.Height);
			BarDoubleClick(Text, v);
		}

		private void DoMouseDragging(Point p1, Point p2, MouseButtons button)
		{
			int p, t, m;
			if (Orientation == ScaleOrientation.Horizontal)
			{
				p = p1.X;
				t = p2.X;
				m = ClientSize.Width;
			}
			else
			{
				p = p1.Y;
				t = p2.Y;
				m = ClientSize.Height;
			}
			switch (button)
			{
				case MouseButtons.Left:
					if (!IsMovable) return;
					{
						// The shift is opposite to the mouse motion, so the content follows the
						// cursor: dragging 10 px right on a 258 px bar showing 100 units moves the
						// range by about -3.9.
						double scale = Range.Size / m;
						double shift = (p - t) * scale;
						Range = new Range(Range.Min + shift, Range.Max + shift);
					}
					break;
				case MouseButtons.Right:
					if (!IsScalable) return;
					{
						double mp = Px2Value(p, m);
						// Zooms about the value under the previous pointer position. Moving 10 px
						// toward larger coordinates gives a factor of 0.9, a range 10% narrower,
						// and a single move of 90 px or more either way is ignored.
						double fs = 1 + (p - t) / 100.0;
						if (fs <= .1 || fs >= 1.9) return;
						double l = (mp - Range.Min);
						double r = (Range.Max - mp);
						Range = new Range(mp - l * fs, mp + r * fs);
					}
					break;
			}
		}
	}
}
