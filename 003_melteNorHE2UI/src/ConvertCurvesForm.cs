using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Data;
using melteNor.UI;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Преобразование кривых перед экспортом: новые кривые с общим шагом в интервале глубин,
	/// значения берутся с линейной интерполяцией. Со сглаживанием, если новый шаг крупнее шага
	/// кривой, точка получает среднее исходных точек в пределах шага вокруг неё.
	/// </summary>
	public class ConvertCurvesForm : Form
	{
		Curve[] _source = new Curve[0];
		Curve[] _converted = new Curve[0];

		internal TextBoxFloat tbMin;
		internal TextBoxFloat tbMax;
		internal TextBoxFloat tbStep;
		internal CheckBox chSmooth;
		internal Button btnOK;
		internal Button btnCancel;

		public ConvertCurvesForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Setting the curves sets Range to their whole depth.
		/// </summary>
		public Curve[] SourceCurves
		{
			get { return _source; }
			set
			{
				_source = value;
				Range = CurveList.GetRange(value);
			}
		}

		public Range Range
		{
			get { return new Range(Math.Min(tbMin.Value, tbMax.Value), Math.Max(tbMin.Value, tbMax.Value)); }
			set
			{
				tbMin.Value = value.Min;
				tbMax.Value = value.Max;
			}
		}

		public double Step
		{
			get { return tbStep.Value; }
			set { tbStep.Value = value; }
		}

		public bool Smooth
		{
			get { return chSmooth.Checked; }
			set { chSmooth.Checked = value; }
		}

		/// <summary>
		/// Кривые, полученные по OK в Execute.
		/// </summary>
		public Curve[] ConvertedCurves
		{
			get { return _converted; }
		}

		public bool Execute()
		{
			if (ShowDialog() != DialogResult.OK) return false;
			List<Curve> res = new List<Curve>();
			foreach (Curve c in _source) res.Add(Convert(c));
			_converted = res.ToArray();
			return true;
		}

		Curve Convert(Curve src)
		{
			Range r = Range;
			Curve c = new Curve(src.Name, Step, r);
			c.Alias = src.Alias;
			c.Dimension = src.Dimension;
			c.Status = src.Status;
			c.Pen = src.Pen;
			c.Values = src.Values;
			c.SourceDepth = src.SourceDepth;
			c.Data.CopyInterpolated(src.Data, r);
			if (Smooth && Step > src.Data.Step)
			{
				for (int i = 0; i < c.Data.Count; i++)
				{
					double d = c.Data.Idx2Depth(i);
					float avg = src.Data.GetAvgValue(new Range(d - Step / 2, d + Step / 2));
					if (!float.IsNaN(avg)) c.Data[i] = avg;
				}
			}
			return c;
		}

		void DoOK_Click(object sender, EventArgs e)
		{
			if (!tbMin.IsValid) { tbMin.Focus(); return; }
			if (!tbMax.IsValid || Range.Size <= 0) { tbMax.Focus(); return; }
			if (!tbStep.IsValid || Step <= 0) { tbStep.Focus(); return; }
			DialogResult = DialogResult.OK;
		}

		#region Designer

		void InitializeComponent()
		{
			tbMin = new TextBoxFloat();
			tbMax = new TextBoxFloat();
			tbStep = new TextBoxFloat();
			chSmooth = new CheckBox();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();

			AddRow("Глубина от", tbMin, 12);
			AddRow("до", tbMax, 40);
			AddRow("Шаг, м", tbStep, 68);
			chSmooth.Text = "Сглаживать";
			chSmooth.SetBounds(100, 96, 160, 24);
			Controls.Add(chSmooth);

			btnOK.Text = "OK";
			btnOK.SetBounds(100, 130, 75, 25);
			btnOK.Click += new EventHandler(DoOK_Click);
			btnCancel.Text = "Отмена";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(185, 130, 75, 25);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(272, 167);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "ConvertCurvesForm";
			Text = "Экспорт";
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
