using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Data;
using melteNor.UI;

namespace melteNor.HE2.Forms
{
	/// <summary>
	/// Пересчёт значений кривых в интервале глубин: x * Множитель + Слагаемое. Если отмечено,
	/// пересчитываются только точки со значениями в заданных пределах. Каждое верное изменение
	/// полей вызывает ValueChanged, по которому действие показывает пересчитанные копии.
	/// </summary>
	public class CalcForm : Form
	{
		Curve[] _source = new Curve[0];

		internal TextBoxFloat tbMin;
		internal TextBoxFloat tbMax;
		internal TextBoxFloat tbK;
		internal TextBoxFloat tbB;
		internal CheckBox chValues;
		internal TextBoxFloat tbVMin;
		internal TextBoxFloat tbVMax;
		internal Button btnOK;
		internal Button btnCancel;

		public event EventHandler ValueChanged;

		public CalcForm()
		{
			InitializeComponent();
			tbK.Value = 1;
			tbB.Value = 0;
			DoValues_Changed(this, EventArgs.Empty);
		}

		/// <summary>
		/// Исходные кривые; их значения в интервале задают пределы по умолчанию.
		/// </summary>
		public Curve[] SourceCurves
		{
			get { return _source; }
			set { _source = value; }
		}

		/// <summary>
		/// Without a selected depth the whole depth of the source curves is taken. Setting the
		/// range also sets the value limits to the extents of the source curves in it.
		/// </summary>
		public Range Range
		{
			get { return new Range(Math.Min(tbMin.Value, tbMax.Value), Math.Max(tbMin.Value, tbMax.Value)); }
			set
			{
				if (value.IsNull) value = CurveList.GetRange(_source);
				tbMin.Value = value.Min;
				tbMax.Value = value.Max;
				Range vr = Range.Null;
				float min, max, avg;
				foreach (Curve c in _source)
					if (c.Data.GetExtends(value, out min, out max, out avg) && !float.IsNaN(min))
						vr = vr | new Range(min, max);
				if (vr.IsNull) return;
				tbVMin.Value = vr.Min;
				tbVMax.Value = vr.Max;
			}
		}

		bool IsValid
		{
			get
			{
				if (!tbMin.IsValid || !tbMax.IsValid || !tbK.IsValid || !tbB.IsValid) return false;
				return !chValues.Checked || (tbVMin.IsValid && tbVMax.IsValid);
			}
		}

		/// <summary>
		/// Пересчитывает указанные кривые на месте. Точки без значения (NaN) не трогаются.
		/// </summary>
		public void Calc(Curve[] curves)
		{
			float lo = float.NegativeInfinity, hi = float.PositiveInfinity;
			if (chValues.Checked)
			{
				lo = Math.Min(tbVMin.ValueF, tbVMax.ValueF);
				hi = Math.Max(tbVMin.ValueF, tbVMax.ValueF);
			}
			float k = tbK.ValueF, b = tbB.ValueF;
			Range r = Range;
			foreach (Curve c in curves)
				foreach (int i in c.Data.ExtractValueIndexes(r, lo, hi))
					c.Data[i] = c.Data[i] * k + b;
		}

		void DoValues_Changed(object sender, EventArgs e)
		{
			tbVMin.Enabled = chValues.Checked;
			tbVMax.Enabled = chValues.Checked;
			btnOK.Enabled = IsValid;
			if (IsValid && ValueChanged != null) ValueChanged(this, EventArgs.Empty);
		}

		#region Designer

		void InitializeComponent()
		{
			tbMin = new TextBoxFloat();
			tbMax = new TextBoxFloat();
			tbK = new TextBoxFloat();
			tbB = new TextBoxFloat();
			chValues = new CheckBox();
			tbVMin = new TextBoxFloat();
			tbVMax = new TextBoxFloat();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();

			AddRow(new Label(), "Глубина от", tbMin, tbMax, 12);
			AddRow(new Label(), "Множитель", tbK, null, 40);
			AddRow(new Label(), "Слагаемое", tbB, null, 68);
			AddRow(chValues, "Значения от", tbVMin, tbVMax, 96);
			chValues.CheckedChanged += new EventHandler(DoValues_Changed);

			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnOK.SetBounds(128, 132, 75, 25);
			btnCancel.Text = "Отмена";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(213, 132, 75, 25);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(300, 169);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "CalcForm";
			Text = "Пересчитать";
			ResumeLayout(false);
		}

		/// <summary>
		/// Подпись, поле и, если задано, второе поле "до" в одной строке.
		/// </summary>
		void AddRow(Control label, string text, TextBoxFloat c1, TextBoxFloat c2, int y)
		{
			label.Text = text;
			label.SetBounds(12, y + 2, 100, 22);
			c1.SetBounds(115, y, 70, 22);
			c1.TextChanged += new EventHandler(DoValues_Changed);
			Controls.Add(label);
			Controls.Add(c1);
			if (c2 == null) return;
			Label l = new Label();
			l.Text = "до";
			l.SetBounds(190, y + 3, 25, 20);
			c2.SetBounds(218, y, 70, 22);
			c2.TextChanged += new EventHandler(DoValues_Changed);
			Controls.Add(l);
			Controls.Add(c2);
		}

		#endregion
	}
}
