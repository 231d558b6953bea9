using System;
using System.Windows.Forms;
using melteNor.HE2.Data;
using melteNor.HE2.UI;
using melteNor.UI;

namespace melteNor.HE2.Forms
{
	/// <summary>
	/// Пересчёт значений кривых в интервале глубин: x * Множитель + Слагаемое. Если отмечено,
	/// пересчитываются только точки со значениями в заданных пределах. Каждое верное изменение
	/// полей вызывает ValueChanged, по которому действие показывает пересчитанные копии.
	/// </summary>
	public class CalcForm : RangeForm
	{
		internal TextBoxFloat tbK;
		internal TextBoxFloat tbB;
		internal CheckBox chValues;
		internal TextBoxFloat tbVMin;
		internal TextBoxFloat tbVMax;

		public CalcForm()
			: base("Пересчитать", "Глубина от", "до")
		{
			InitializeComponent();
			tbK.Value = 1;
			tbB.Value = 0;
			DoValues_Checked(this, EventArgs.Empty);
		}

		/// <summary>
		/// Исходные кривые, не пересчитанные.
		/// </summary>
		public Curve[] SourceCurves
		{
			get { return _curves; }
			set { _curves = value; }
		}

		/// <summary>
		/// Пересчитывает указанные кривые на месте. Точки без значения (NaN) не трогаются.
		/// </summary>
		public void Calc(Curve[] curves)
		{
			float lo = float.NegativeInfinity, hi = float.PositiveInfinity;
			if (chValues.Checked)
			{
				lo = tbVMin.ValueF;
				hi = tbVMax.ValueF;
			}
			float k = tbK.ValueF, b = tbB.ValueF;
			Range r = Range;
			foreach (Curve c in curves)
				foreach (int i in c.Data.ExtractValueIndexes(r, lo, hi))
					c.Data[i] = c.Data[i] * k + b;
		}

		void DoValues_Checked(object sender, EventArgs e)
		{
			tbVMin.Enabled = chValues.Checked;
			tbVMax.Enabled = chValues.Checked;
			DoValues_Changed(sender, e);
		}

		#region Designer

		void InitializeComponent()
		{
			tbK = new TextBoxFloat();
			tbB = new TextBoxFloat();
			chValues = new CheckBox();
			tbVMin = new TextBoxFloat();
			tbVMax = new TextBoxFloat();

			AddRow("Множитель", tbK);
			AddRow("Слагаемое", tbB);
			chValues.Text = "Только значения";
			AddRow("", chValues);
			chValues.CheckedChanged += new EventHandler(DoValues_Checked);
			AddRow("Значения от", tbVMin);
			AddRow("до", tbVMax);
		}

		#endregion
	}
}
