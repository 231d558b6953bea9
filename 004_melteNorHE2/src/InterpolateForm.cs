using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Data;
using melteNor.UI;

namespace melteNor.HE2.Forms
{
	/// <summary>
	/// Сглаживание кривых в интервале глубин скользящим средним по окну из нечётного числа точек.
	/// Каждое верное изменение полей вызывает ValueChanged, по которому действие показывает
	/// сглаженные копии.
	/// </summary>
	public class InterpolateForm : Form
	{
		Curve[] _curves = new Curve[0];

		internal TextBoxFloat tbMin;
		internal TextBoxFloat tbMax;
		internal NumericUpDown nWindow;
		internal Button btnOK;
		internal Button btnCancel;

		public event EventHandler ValueChanged;

		public InterpolateForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Несглаженные исходные кривые.
		/// </summary>
		public Curve[] Curves
		{
			get { return _curves; }
			set { _curves = value; }
		}

		/// <summary>
		/// Without a selected depth the whole depth of the curves is taken.
		/// </summary>
		public Range Range
		{
			get { return new Range(Math.Min(tbMin.Value, tbMax.Value), Math.Max(tbMin.Value, tbMax.Value)); }
			set
			{
				if (value.IsNull) value = CurveList.GetRange(_curves);
				tbMin.Value = value.Min;
				tbMax.Value = value.Max;
			}
		}

		/// <summary>
		/// Сглаживает указанные кривые на месте. Каждая точка интервала заменяется средним точек
		/// окна вокруг неё, взятых до сглаживания; точки без значения (NaN) не считаются и не
		/// заполняются.
		/// </summary>
		public void Interpolate(Curve[] curves)
		{
			int half = (int)nWindow.Value / 2;
			Range r = Range;
			foreach (Curve c in curves)
			{
				float[] src = c.Data.ToArray();
				foreach (int i in c.Data.GetIndexes(r))
				{
					if (float.IsNaN(src[i])) continue;
					float sum = 0;
					int cnt = 0;
					for (int j = Math.Max(0, i - half); j <= Math.Min(src.Length - 1, i + half); j++)
					{
						if (float.IsNaN(src[j])) continue;
						sum += src[j];
						cnt++;
					}
					c.Data[i] = sum / cnt;
				}
			}
		}

		void DoValues_Changed(object sender, EventArgs e)
		{
			btnOK.Enabled = tbMin.IsValid && tbMax.IsValid;
			if (btnOK.Enabled && ValueChanged != null) ValueChanged(this, EventArgs.Empty);
		}

		#region Designer

		void InitializeComponent()
		{
			tbMin = new TextBoxFloat();
			tbMax = new TextBoxFloat();
			nWindow = new NumericUpDown();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();

			AddRow("Глубина от", tbMin, 12);
			AddRow("до", tbMax, 40);
			nWindow.Minimum = 3;
			nWindow.Maximum = 101;
			nWindow.Increment = 2;
			nWindow.Value = 5;
			AddRow("Окно, точек", nWindow, 68);
			nWindow.ValueChanged += new EventHandler(DoValues_Changed);
			tbMin.TextChanged += new EventHandler(DoValues_Changed);
			tbMax.TextChanged += new EventHandler(DoValues_Changed);

			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnOK.SetBounds(100, 104, 75, 25);
			btnCancel.Text = "Отмена";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(185, 104, 75, 25);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(272, 141);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "InterpolateForm";
			Text = "Сглаживание";
			ResumeLayout(false);
		}

		void AddRow(string label, Control c, int y)
		{
			Label l = new Label();
			l.Text = label;
			l.SetBounds(12, y + 3, 85, 20);
			c.SetBounds(100, y, 160, 22);
			Controls.Add(l);
			Controls.Add(c);
		}

		#endregion
	}
}
