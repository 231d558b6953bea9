using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Data;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Инструмент 'Сдвиг кривых': кривая под указателем сдвигается по значению в выделенном
	/// интервале (без выделения — по всей кривой). Верхняя четверть интервала наклоняет кривую
	/// от верха, нижняя — от низа, середина сдвигает целиком (CurveShifter.GetMode); стрелка
	/// у указателя показывает, что будет.
	/// </summary>
	class CurveShiftManipulator : CurveManipulatorBase
	{
		CurveShifter.Mode _mode = CurveShifter.Mode.None;

		public CurveShiftManipulator(CurveViewSurface surface)
			: base(surface)
		{
		}

		CurveShifter.Mode GetMode(Curve crv, Point pos)
		{
			if (crv == null)
				return CurveShifter.Mode.None;
			return CurveShifter.GetMode(GetActiveDepth(crv), Surface.Y2Depth(pos.Y));
		}

		protected override bool OnMouseDown(MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return false;

			Curve crv = GetCurve(e.Location);
			_mode = GetMode(crv, e.Location);
			// Мимо кривой — обычное выделение
			if (_mode == CurveShifter.Mode.None)
				return false;

			Selector = new CurveShifter(crv, GetActiveDepth(crv), _mode, Surface.X2Value(e.X, crv.ValueRange));
			return true;
		}

		protected override bool OnMouseMove(MouseEventArgs e)
		{
			// Пока тянем, кривая и стрелка не меняются
			if (e.Button == MouseButtons.None)
			{
				CurveShifter.Mode old = _mode;
				ActiveCurve = GetCurve(e.Location);
				_mode = GetMode(ActiveCurve, e.Location);
				// Стрелка следует за указателем
				if (_mode != CurveShifter.Mode.None || old != CurveShifter.Mode.None)
					Surface.Invalidate();
			}
			return false;
		}

		protected override void OnPaint(CurveGraphics g, Point pos)
		{
			if (pos.X < 0)
				return;
			Image icon = CurveShifter.GetIcon(_mode);
			if (icon != null)
				g.Graphics.DrawImage(icon, pos.X + 12, pos.Y + 12);
		}
	}
}
