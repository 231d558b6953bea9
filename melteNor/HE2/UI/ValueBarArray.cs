using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.UI;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Шкалы значений кривых: по одной горизонтальной шкале на имя кривой, одна под другой.
	/// Шкала показывает диапазон значений из настроек кривой (HEdit2.Options.Curves[имя]) и
	/// записывает его туда, когда пользователь тянет шкалу.
	/// </summary>
	public class ValueBarArray : UserControl
	{
		string[] _bars = new string[0];

		public ValueBarArray()
		{
			this.Name = "ValueBarArray";
			this.Size = new Size(585, 100);
		}

		/// <summary>
		/// Имена кривых, по шкале на каждое; задание списка строит шкалы заново и перечитывает
		/// диапазоны из настроек.
		/// </summary>
		public string[] Bars
		{
			get { return _bars; }
			set
			{
				_bars = value ?? new string[0];
				SuspendLayout();
				while (Controls.Count > 0) Controls[0].Dispose();
				foreach (string name in _bars)
				{
					ScaleBar bar = new ScaleBar();
					bar.Orientation = ScaleOrientation.Horizontal;
					bar.Text = name;
					bar.ForeColor = HEdit2.Options.Curves[name].Color;
					// The range is set before the handler is attached, so building raises nothing.
					bar.Range = HEdit2.Options.Curves[name].ValueRange;
					bar.RangeChanged += new EventHandler(DoBarRange_Changed);
					bar.BarDoubleClick += new ScaleBar.ClickHandler(DoBarDoubleClick);
					Controls.Add(bar);
				}
				ResumeLayout(false);
				ArrangeBars();
			}
		}

		public event EventHandler RangeChanged;
		public event ScaleBar.ClickHandler BarDoubleClick;

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ArrangeBars();
		}

		// Шкалы делят высоту поровну, в порядке имен сверху вниз.
		void ArrangeBars()
		{
			int n = Controls.Count;
			if (n == 0) return;
			int h = ClientSize.Height / n;
			for (int i = 0; i < n; i++)
				Controls[i].SetBounds(0, i * h, ClientSize.Width, h);
		}

		void DoBarRange_Changed(object sender, EventArgs e)
		{
			ScaleBar bar = (ScaleBar)sender;
			HEdit2.Options.Curves[bar.Text].ValueRange = bar.Range;
			if (RangeChanged != null) RangeChanged(this, e);
		}

		void DoBarDoubleClick(string text, double value)
		{
			if (BarDoubleClick != null) BarDoubleClick(text, value);
		}
	}
}
