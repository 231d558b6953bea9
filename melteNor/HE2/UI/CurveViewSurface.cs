using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Data;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Панель просмотра и редактирования кривых. Рисование и мышь обслуживает манипулятор
	/// текущего режима (Mode); значения откладываются по X в диапазоне значений кривой.
	/// </summary>
	public class CurveViewSurface : ViewSurface
	{
		Curve[] _curves = new Curve[0];
		bool _extended;
		CurveViewMode _mode = CurveViewMode.Null;
		CurveManipulatorBase _manipulator;
		Range _selected = Range.Null;

		public CurveViewSurface()
		{
			_manipulator = CreateManipulator(_mode);
		}

		public event EventHandler SelectedDepthChanged;

		/// <summary>
		/// Отображаемые кривые; полный интервал глубин берётся по ним.
		/// </summary>
		public Curve[] Curves
		{
			get { return _curves; }
			set
			{
				_curves = value;
				FullDepth = CurveList.GetRange(value);
				Invalidate();
			}
		}

		/// <summary>
		/// Расширенный вид: выделение, интервалы и статистика.
		/// </summary>
		public bool Extended
		{
			get { return _extended; }
			set { _extended = value; Invalidate(); }
		}

		/// <summary>
		/// Режим (инструмент); смена режима меняет манипулятор.
		/// </summary>
		public CurveViewMode Mode
		{
			get { return _mode; }
			set
			{
				if (value == _mode)
					return;
				_manipulator.UnRegister();
				_mode = value;
				_manipulator = CreateManipulator(value);
				Cursor = Cursors.Arrow;
				Invalidate();
			}
		}

		public ContextMenuStrip DefaultMenu { get; set; }
		public ContextMenuStrip DefaultSelectedMenu { get; set; }

		CurveManipulatorBase CreateManipulator(CurveViewMode mode)
		{
			switch (mode)
			{
				case CurveViewMode.Selection: return new CurveSelectManipulator(this);
				case CurveViewMode.Pen: return new CurvePenManipulator(this);
				case CurveViewMode.Shift: return new CurveShiftManipulator(this);
				case CurveViewMode.Zoom: return new CurveZoomManipulator(this);
			}
			return new CurveViewManipulator(this);
		}

		//-----------------------------------------------
		#region Преобразования координат

		public float X2Value(int x, Range values)
		{
			return (float)(values.Min + x * values.Size / ClientSize.Width);
		}

		public int Value2X(float value, Range values)
		{
			return (int)Math.Round((value - values.Min) * ClientSize.Width / values.Size);
		}

		/// <summary>
		/// Значения ближе друг к другу, чем CatchSize пикселей по шкале кривой.
		/// </summary>
		public bool ValueCatch(Curve crv, float v1, float v2)
		{
			return Math.Abs(v1 - v2) <= CatchSize * crv.ValueRange.Size / ClientSize.Width;
		}

		/// <summary>
		/// Точка (depth, value) лежит на линии кривой: значение попадает между наименьшим и
		/// наибольшим значением кривой в пределах CatchSize пикселей по глубине.
		/// </summary>
		public bool CurveCatch(Curve crv, double depth, float value)
		{
			double dd = CatchSize * DepthDensity;
			float min = float.NaN, max = float.NaN;
			foreach (double d in crv.Data.GetDepths(new Range(depth - dd, depth + dd)))
			{
				float v = crv.Data.GetValue(d);
				if (float.IsNaN(v)) continue;
				if (float.IsNaN(min) || v < min) min = v;
				if (float.IsNaN(max) || v > max) max = v;
			}
			if (float.IsNaN(min))
				return false;
			if (value >= min && value <= max)
				return true;
			return ValueCatch(crv, min, value) || ValueCatch(crv, max, value);
		}
		#endregion

		//-----------------------------------------------
		#region Обработка событий

		protected override void DrawDepends(Graphics g)
		{
			// Метки и интервалы рисует манипулятор (CurveGraphics).
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			base.OnMouseDown(e);
			CheckSelectedDepth();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			CheckSelectedDepth();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			CheckSelectedDepth();
		}

		/// <summary>
		/// Выделение глубин меняют манипуляторы (HEdit2.Selected.Depth не сообщает об изменении).
		/// </summary>
		void CheckSelectedDepth()
		{
			if (HEdit2.Selected.Depth == _selected)
				return;
			_selected = HEdit2.Selected.Depth;
			if (SelectedDepthChanged != null)
				SelectedDepthChanged(this, EventArgs.Empty);
		}
		#endregion
	}
}
