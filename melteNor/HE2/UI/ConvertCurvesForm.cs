using System;
using System.Collections.Generic;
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
	public class ConvertCurvesForm : RangeForm
	{
		Curve[] _converted = new Curve[0];

		internal TextBoxFloat tbStep;
		internal CheckBox chSmooth;

		public ConvertCurvesForm()
			: base("Экспорт", "Глубина от", "до")
		{
			InitializeComponent();
		}

		/// <summary>
		/// Задание кривых ставит интервал на всю их глубину.
		/// </summary>
		public Curve[] SourceCurves
		{
			get { return _curves; }
			set
			{
				_curves = value;
				Range = CurveList.GetRange(value);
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
			foreach (Curve c in _curves) res.Add(Convert(c));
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

		#region Designer

		void InitializeComponent()
		{
			tbStep = new TextBoxFloat();
			chSmooth = new CheckBox();
			AddRow("Шаг, м", tbStep);
			chSmooth.Text = "Сглаживать";
			AddRow("", chSmooth);
		}

		#endregion
	}
}
