using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Data;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Инструмент 'Растяжение/сжатие': точка кривой, взятая в выделенном интервале (без
	/// выделения — на всей кривой), перетаскивается по глубине; края интервала стоят на месте,
	/// участок с одной стороны точки растягивается, с другой сжимается
	/// (CurveData.CopyFrom с масштабированием).
	/// </summary>
	class CurveZoomManipulator : CurveManipulatorBase
	{
		public CurveZoomManipulator(CurveViewSurface surface)
			: base(surface)
		{
		}

		protected override bool OnMouseDown(MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return false;

			Curve crv = GetCurve(e.Location);
			if (crv == null)
				return false;

			Range range = GetActiveDepth(crv);
			double depth = Surface.Y2Depth(e.Y);
			// На краю интервала тянуть нечего — обычное выделение
			if (depth <= range.Min || depth >= range.Max)
				return false;

			Selector = new CurveStretcher(crv, range, depth);
			return true;
		}

		protected override bool OnMouseMove(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.None)
				ActiveCurve = GetCurve(e.Location);
			return false;
		}
	}

	/// <summary>
	/// Растягивает/сжимает кривую по глубине в интервале _range: глубина _start переносится в
	/// _end; каждое перетаскивание считается от исходных значений (_original).
	/// </summary>
	internal class CurveStretcher : CurveDataEditor
	{
		private double _start;

		public CurveStretcher(Curve c, Range r, double depth)
			: base(c, r, "Растяжение кривой")
		{
			_start = depth;
		}

		public override void Drag(CurveViewSurface s, Point pos)
		{
			double end = _range.Clamp(s.Y2Depth(pos.Y));
			_curve.Data.CopyFrom(_original, new Range(_range.Min, _start), new Range(_range.Min, end));
			_curve.Data.CopyFrom(_original, new Range(_start, _range.Max), new Range(end, _range.Max));
		}

		public override void Draw(CurveGraphics g)
		{
			g.DrawCurveSegment(_original, _range, _curve.ValueRange, g.BoldPen(_curve.Pen));
		}
	}
}
