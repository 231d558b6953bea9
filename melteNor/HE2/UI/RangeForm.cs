using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Data;
using melteNor.UI;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Общее у диалогов экспорта, пересчёта, сглаживания и литологии: интервал глубин, строки
	/// полей под ним, OK и Отмена. OK доступна, пока доступные числовые поля читаются; каждое
	/// такое изменение вызывает ValueChanged.
	/// </summary>
	public class RangeForm : Form
	{
		/// <summary>
		/// Кривые диалога: пустой интервал (глубина не выделена) заменяется всей их глубиной.
		/// </summary>
		protected Curve[] _curves = new Curve[0];
		int _y = 12;

		internal TextBoxFloat tbMin = new TextBoxFloat();
		internal TextBoxFloat tbMax = new TextBoxFloat();
		internal Button btnOK = new Button();
		internal Button btnCancel = new Button();

		public event EventHandler ValueChanged;

		protected RangeForm(string title, string minLabel, string maxLabel)
		{
			InitializeComponent(title);
			AddRow(minLabel, tbMin);
			AddRow(maxLabel, tbMax);
		}

		public Range Range
		{
			get { return new Range(tbMin.Value, tbMax.Value); }
			set
			{
				if (value.IsNull) value = CurveList.GetRange(_curves);
				tbMin.Value = value.Min;
				tbMax.Value = value.Max;
			}
		}

		protected void DoValues_Changed(object sender, EventArgs e)
		{
			btnOK.Enabled = true;
			foreach (Control c in Controls)
				if (c is TextBoxFloat && c.Enabled && !((TextBoxFloat)c).IsValid) btnOK.Enabled = false;
			if (btnOK.Enabled && ValueChanged != null) ValueChanged(this, EventArgs.Empty);
		}

		#region Designer

		void InitializeComponent(string title)
		{
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnCancel.Text = "Отмена";
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.Add(btnOK);
			Controls.Add(btnCancel);

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = GetType().Name;
			Text = title;
		}

		/// <summary>
		/// Подпись и поле строкой ниже прежних; кнопки и край формы сдвигаются под неё.
		/// </summary>
		protected void AddRow(string label, Control c)
		{
			Label l = new Label();
			l.Text = label;
			l.SetBounds(12, _y + 3, 85, 20);
			c.SetBounds(100, _y, 160, 22);
			if (c is TextBoxFloat) c.TextChanged += new EventHandler(DoValues_Changed);
			Controls.Add(l);
			Controls.Add(c);
			_y += 28;
			btnOK.SetBounds(100, _y + 6, 75, 25);
			btnCancel.SetBounds(185, _y + 6, 75, 25);
			ClientSize = new Size(272, _y + 43);
		}

		#endregion
	}
}
