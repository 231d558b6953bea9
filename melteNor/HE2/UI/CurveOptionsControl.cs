/*
 * Edits one CurveOptionsItem in two columns: general curve settings on the left, print settings on
 * the right. Setting SelectedCurve copies the item into the fields, or disables the whole control
 * when it is null, and ApplyControl copies the fields back into the item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.UI;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Редактор настроек одной кривой. Поля пишутся в кривую только в ApplyControl; смена
	/// SelectedCurve показывает новую кривую и отбрасывает несохраненные правки прежней.
	/// </summary>
	public class CurveOptionsControl : UserControl
	{
		CurveOptionsItem _curve;

		private TextBox textMethod;
		private TextBox textDimension;
		private TextBoxFloat textCPMZond;
		private CheckBox bLoading;
		private ColorComboBox cColor;
		private DashStyleComboBox cStyle;
		private ColorComboBox cLoColor;
		private ColorComboBox cHiColor;
		private TextBoxFloat textMin;
		private TextBoxFloat textMax;
		private NumericUpDown nLogBase;
		private TextBoxFloat textValuesPerCm;
		private TextBoxFloat textPosition;
		private TextBoxFloat textScaleWidth;
		private TextBoxFloat textMarkStep;
		private CheckBox bNoZero;

		public CurveOptionsControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Кривая, которую показывает редактор; null - нечего редактировать, поля недоступны.
		/// </summary>
		public CurveOptionsItem SelectedCurve
		{
			get { return _curve; }
			set
			{
				_curve = value;
				UpdateControl();
			}
		}

		void UpdateControl()
		{
			// Disabling the UserControl disables every child field at once; they keep showing the
			// previous curve's values.
			Enabled = _curve != null;
			if (_curve == null)
				return;
			textMethod.Text = _curve.Method;
			textDimension.Text = _curve.Dimension;
			textCPMZond.Value = _curve.CPMZond;
			bLoading.Checked = _curve.Loading;
			cColor.SelectedColor = _curve.Color;
			cStyle.SelectedDashStyle = _curve.Style;
			cLoColor.SelectedColor = _curve.LoColor;
			cHiColor.SelectedColor = _curve.HiColor;
			textMin.Value = _curve.ValueRange.Min;
			textMax.Value = _curve.ValueRange.Max;
			// nLogBase keeps the NumericUpDown default range 0 to 100, and setting Value outside
			// it throws ArgumentOutOfRangeException.
			nLogBase.Value = _curve.LogBase;
			textValuesPerCm.ValueF = _curve.PrintValuesPerCm;
			textPosition.ValueF = _curve.PrintPosition;
			textScaleWidth.ValueF = _curve.PrintScaleWidth;
			textMarkStep.ValueF = _curve.PrintMarkStep;
			bNoZero.Checked = _curve.PrintNoZero;
		}

		/// <summary>
		/// Записывает поля в выбранную кривую. Неразборчивое число оставляет прежнее значение.
		/// </summary>
		public void ApplyControl()
		{
			if (_curve == null)
				return;
			_curve.Method = textMethod.Text;
			_curve.Dimension = textDimension.Text;
			// The raw Text is parsed rather than the box's Value, with the current value passed as
			// the fallback.
			_curve.CPMZond = Str.ToDouble(textCPMZond.Text, _curve.CPMZond);
			_curve.Loading = bLoading.Checked;
			_curve.Color = cColor.SelectedColor;
			_curve.Style = cStyle.SelectedDashStyle;
			_curve.LoColor = cLoColor.SelectedColor;
			_curve.HiColor = cHiColor.SelectedColor;
			// Min and Max are set independently, so nothing here keeps Min below Max.
			_curve.ValueRange.Min = Str.ToDouble(textMin.Text, _curve.ValueRange.Min);
			_curve.ValueRange.Max = Str.ToDouble(textMax.Text, _curve.ValueRange.Max);
			// The spinner value is truncated to int.
			_curve.LogBase = (int)nLogBase.Value;
			_curve.PrintValuesPerCm = Str.ToFloat(textValuesPerCm.Text, _curve.PrintValuesPerCm);
			_curve.PrintPosition = Str.ToFloat(textPosition.Text, _curve.PrintPosition);
			_curve.PrintScaleWidth = Str.ToFloat(textScaleWidth.Text, _curve.PrintScaleWidth);
			_curve.PrintMarkStep = Str.ToFloat(textMarkStep.Text, _curve.PrintMarkStep);
			_curve.PrintNoZero = bNoZero.Checked;
		}

		/// <summary>
		/// Ставит подпись и поле в строку row колонки col (две колонки по 240 точек).
		/// </summary>
		T Add<T>(T ctl, string name, string label, int col, int row) where T : Control
		{
			// Columns start at x 8 and 248, rows every 27 pixels; a label shifts the field right
			// by 105 or 128 and makes it 100 wide, otherwise it is 225 wide. E.g. col 1, row 2
			// with a label puts the label at (248, 65) and the field at (376, 62).
			int x = 8 + col * 240, y = 8 + row * 27;
			if (label != null)
			{
				Label l = new Label();
				l.AutoSize = true;
				l.Location = new Point(x, y + 3);
				l.Text = label;
				Controls.Add(l);
				x += col == 0 ? 105 : 128;
			}
			ctl.Name = name;
			ctl.Location = new Point(x, y);
			ctl.Size = new Size(label != null ? 100 : 225, 21);
			Controls.Add(ctl);
			return ctl;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			textMethod = Add(new TextBox(), "textMethod", "Метод", 0, 0);
			textDimension = Add(new TextBox(), "textDimension", "Размерность", 0, 1);
			textCPMZond = Add(new TextBoxFloat(), "textCPMZond", "ЦПМ зонда", 0, 2);
			bLoading = Add(new CheckBox(), "bLoading", null, 0, 3);
			bLoading.Text = "Загружать при импорте";
			cColor = Add(new ColorComboBox(), "cColor", "Цвет линии", 0, 4);
			cStyle = Add(new DashStyleComboBox(), "cStyle", "Стиль линии", 0, 5);
			cLoColor = Add(new ColorComboBox(), "cLoColor", "Заливка ниже", 0, 6);
			cHiColor = Add(new ColorComboBox(), "cHiColor", "Заливка выше", 0, 7);
			textMin = Add(new TextBoxFloat(), "textMin", "Минимум шкалы", 0, 8);
			textMax = Add(new TextBoxFloat(), "textMax", "Максимум шкалы", 0, 9);

			Label print = new Label();
			print.AutoSize = true;
			print.Font = new Font(Font, FontStyle.Bold);
			print.Location = new Point(248, 11);
			print.Text = "Печать";
			Controls.Add(print);
			textValuesPerCm = Add(new TextBoxFloat(), "textValuesPerCm", "Значений на см", 1, 1);
			textPosition = Add(new TextBoxFloat(), "textPosition", "Положение, мм", 1, 2);
			textScaleWidth = Add(new TextBoxFloat(), "textScaleWidth", "Ширина шкалы, мм", 1, 3);
			textMarkStep = Add(new TextBoxFloat(), "textMarkStep", "Шаг меток, мм", 1, 4);
			nLogBase = Add(new NumericUpDown(), "nLogBase", "Основание лог.", 1, 5);
			bNoZero = Add(new CheckBox(), "bNoZero", null, 1, 6);
			bNoZero.Text = "Без нуля на шкале";

			this.Name = "CurveOptionsControl";
			this.Size = new System.Drawing.Size(481, 319);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
