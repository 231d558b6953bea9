using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Data;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Инструмент 'Карандаш': нажатие на кривой и протяжка рисуют её значения под указателем в
	/// выделенном интервале (без выделения — по всей кривой).
	/// </summary>
	class CurvePenManipulator : CurveManipulatorBase
	{
		public CurvePenManipulator(CurveViewSurface surface)
			: base(surface)
		{
			DefaultCursor = Cursors.Cross;
		}

		protected override bool OnMouseDown(MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return false;

			Curve crv = GetCurve(e.Location);
			// Мимо кривой — обычное выделение
			if (crv == null)
				return false;

			ActiveCurve = crv;
			Selector = new CurvePen(Surface, crv, GetActiveDepth(crv), e.Location);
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
	/// Правка значений кривой в интервале _range; _original хранит исходные значения для Cancel.
	/// Общее у карандаша, растяжения и сдвига (CurveShifter).
	/// </summary>
	internal abstract class CurveDataEditor : Selector
	{
		protected Curve _curve;
		protected CurveData _original;
		protected Range _range;

		protected CurveDataEditor(Curve c, Range r, string undo)
		{
			_curve = c;
			_range = r;
			// The copy must be taken before CreateFullUndo and before any drag writes to the curve.
			_original = new CurveData(c.Data.Step, r);
			_original.CopyFrom(c.Data, r);
			HEdit2.Undo.CreateFullUndo(undo);
		}

		public override Selector Commit()
		{
			HEdit2.Undo.Commit();
			return base.Commit();
		}

		public override void Cancel()
		{
			_curve.Data.CopyFrom(_original, _range);
		}
	}

	/// <summary>
	/// Рисует значения кривой по отрезкам между соседними положениями указателя.
	/// </summary>
	internal class CurvePen : CurveDataEditor
	{
		private double _depth;
		private float _value;

		public CurvePen(CurveViewSurface s, Curve c, Range r, Point pos)
			: base(c, r, "Карандаш")
		{
			_depth = r.Clamp(s.Y2Depth(pos.Y));
			_value = s.X2Value(pos.X, c.ValueRange);
			_curve.Data.SetValue(_depth, _value, false);
		}

		public override void Drag(CurveViewSurface s, Point pos)
		{
			double depth = _range.Clamp(s.Y2Depth(pos.Y));
			float value = s.X2Value(pos.X, _curve.ValueRange);

			// Значения между прежней и новой точкой — по прямой; GetDepths округляет концы до
			// ближайших отсчётов, а отсчёты вне отрезка пишет соседний отрезок
			Range seg = new Range(Math.Min(_depth, depth), Math.Max(_depth, depth));
			foreach (double d in _curve.Data.GetDepths(seg))
			{
				if (seg.Size > 0 && !seg.Contains(d)) continue;
				double k = (seg.Size > 0) ? (d - _depth) / (depth - _depth) : 1;
				_curve.Data.SetValue(d, (float)(_value + (value - _value) * k), false);
			}
			_depth = depth;
			_value = value;
		}
	}
}
