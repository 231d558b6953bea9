using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Data;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Панель, отображающая данные по глубине. Глубина растёт сверху вниз: верх клиентской
	/// области — VisibleDepth.Min, низ — VisibleDepth.Max.
	/// </summary>
	public class ViewSurface : UserControl
	{
		/// <summary>
		/// Расстояние захвата в пикселях (метки, границы, кривые).
		/// </summary>
		protected const int CatchSize = 4;

		Range _visibledepth = Range.Null;
		Range _fulldepth = Range.Null;
		UserMarks _marks;
		UserRanges _ranges;

		public ViewSurface()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public event EventHandler VisibleDepthChanged;

		/// <summary>
		/// Видимый интервал глубин. Повторная установка того же интервала событий не вызывает:
		/// CurveViewBox возвращает интервал в каждую панель и слушает её событие.
		/// </summary>
		public Range VisibleDepth
		{
			get { return _visibledepth; }
			set
			{
				if (value == _visibledepth)
					return;
				_visibledepth = value;
				Invalidate();
				if (VisibleDepthChanged != null)
					VisibleDepthChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Полный интервал глубин отображаемых данных.
		/// </summary>
		public Range FullDepth
		{
			get { return _fulldepth; }
			set { _fulldepth = value; }
		}

		public UserMarks Marks
		{
			get { return _marks; }
			set { _marks = value; Invalidate(); }
		}

		public UserRanges Ranges
		{
			get { return _ranges; }
			set { _ranges = value; Invalidate(); }
		}

		/// <summary>
		/// Глубина на пиксель.
		/// </summary>
		public double DepthDensity
		{
			get { return _visibledepth.Size / ClientSize.Height; }
		}

		public double Y2Depth(int y)
		{
			return _visibledepth.Min + y * DepthDensity;
		}

		public int Depth2Y(double depth)
		{
			return (int)Math.Round((depth - _visibledepth.Min) / DepthDensity);
		}

		/// <summary>
		/// Глубины ближе друг к другу, чем CatchSize пикселей.
		/// </summary>
		public bool DepthCatch(double d1, double d2)
		{
			return Math.Abs(d1 - d2) <= CatchSize * DepthDensity;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			DrawDepends(e.Graphics);
		}

		/// <summary>
		/// Зависимые объекты: линии меток и границы интервалов.
		/// </summary>
		protected virtual void DrawDepends(Graphics g)
		{
			if (_visibledepth.IsNull) return;
			if (_marks != null)
				foreach (UserMark m in _marks)
					DrawLine(g, m.Value, new Pen(m.Color, 2));
			if (_ranges != null)
				foreach (UserRange r in _ranges)
				{
					DrawLine(g, r.Range.Min, new Pen(r.Color, 2));
					DrawLine(g, r.Range.Max, new Pen(r.Color, 2));
				}
		}

		void DrawLine(Graphics g, double depth, Pen pen)
		{
			if (!_visibledepth.Contains(depth)) return;
			int y = Depth2Y(depth);
			g.DrawLine(pen, 0, y, ClientSize.Width, y);
		}
	}
}
