using System;
using System.Windows.Forms;
using melteNor.HE2.Data;
using melteNor.HE2.UI;

namespace melteNor.HE2.Forms
{
	/// <summary>
	/// Сглаживание кривых в интервале глубин скользящим средним по окну из нечётного числа точек.
	/// Каждое верное изменение полей вызывает ValueChanged, по которому действие показывает
	/// сглаженные копии.
	/// </summary>
	public class InterpolateForm : RangeForm
	{
		internal NumericUpDown nWindow;

		public InterpolateForm()
			: base("Сглаживание", "Глубина от", "до")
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

		#region Designer

		void InitializeComponent()
		{
			nWindow = new NumericUpDown();
			nWindow.Minimum = 3;
			nWindow.Maximum = 101;
			nWindow.Increment = 2;
			nWindow.Value = 5;
			AddRow("Окно, точек", nWindow);
			nWindow.ValueChanged += new EventHandler(DoValues_Changed);
		}

		#endregion
	}
}
