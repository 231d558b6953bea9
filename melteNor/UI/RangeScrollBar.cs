using System.Windows.Forms;

namespace melteNor.UI
{
	public class RangeScrollBar : VScrollBar
	{
		private Range _full = new Range(0, 100);
		private Range _visible = new Range(10, 20);

		public RangeScrollBar()
		{ }

		/// <summary>
		/// full range value
		/// </summary>
		public Range FullRange
		{
			get { return _full; }
			set
			{
				if (value == _full)
					return;
				_full = value;
				UpdateBar();
			}
		}

		/// <summary>
		/// visible range value
		/// </summary>
		public Range VisibleRange
		{
			get { return _visible; }
			set
			{
				if (value == _visible)
					return;
				_visible = value;
				UpdateBar();
			}
		}

		/// <summary>
		/// Updates ScrollBar's visualization after the 
		/// setting full or visible range
		/// </summary>
		private void UpdateBar()
		{
			Enabled = !_visible.IsNull & !_full.IsNull;
			if (!Enabled)
				return;
			if (!_full.Contains(_visible))
				_full = _visible;
			double min = (_visible.Min - _full.Min) / _full.Size;
			double max = (_visible.Max - _full.Min) / _full.Size;
			int X = (int)(min * Maximum);
			int W = (int)(max * Maximum);
			Value = X;
			LargeChange = W - X;
		}

		/// <summary>
		/// overriden in order to react scrollbar change messages; Scroll comes before
		/// Value changes, so the new position is taken from se.NewValue
		/// </summary>
		protected override void OnScroll(ScrollEventArgs se)
		{
			double min = se.NewValue / (double)Maximum;
			double max = (se.NewValue + LargeChange) / (double)Maximum;
			_visible.Min = _full.Lerp(min);
			_visible.Max = _full.Lerp(max);
			base.OnScroll(se);
		}
	}
}
