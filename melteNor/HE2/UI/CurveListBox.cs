using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Data;
using melteNor.HE2.Render;
using melteNor.Utils;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Список кривых с выбором нескольких кривых; каждая строка рисуется сама: значок статуса,
	/// имя и интервал глубин кривой.
	/// </summary>
	public class CurveListBox : ListBox
	{
		bool _drawrange = true;
		bool _drawstatusicon = true;
		// While the list is rebuilt or reselected, the ListBox's own selection events are held back
		// and one SelectedValueChanged is raised at the end.
		bool _updating;

		public CurveListBox()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			SelectionMode = SelectionMode.MultiExtended;
		}

		/// <summary>
		/// Получить/задать список кривых; null дает пустой список. Выбор остается на кривых,
		/// которые есть и в новом списке.
		/// </summary>
		public Curve[] Curves
		{
			get
			{
				Curve[] result = new Curve[Items.Count];
				Items.CopyTo(result, 0);
				return result;
			}
			set
			{
				Curve[] old = SelectedCurves;
				_updating = true;
				BeginUpdate();
				Items.Clear();
				if (value != null) Items.AddRange(value);
				EndUpdate();
				Select(old);
				if (!ArrayConverter.IsElementsEquals(old, SelectedCurves))
					OnSelectedValueChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Выбранные кривые в порядке списка. Задание выбирает кривые, которые есть в списке, и
		/// всегда вызывает SelectedValueChanged.
		/// </summary>
		public Curve[] SelectedCurves
		{
			get
			{
				List<Curve> res = new List<Curve>();
				foreach (object o in SelectedItems) res.Add((Curve)o);
				return res.ToArray();
			}
			set
			{
				Select(value);
				OnSelectedValueChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Рисовать интервал глубин кривой справа в строке.
		/// </summary>
		public bool DrawRange
		{
			get { return _drawrange; }
			set { _drawrange = value; Invalidate(); }
		}

		/// <summary>
		/// Рисовать значок статуса кривой слева в строке.
		/// </summary>
		public bool DrawStatusIcon
		{
			get { return _drawstatusicon; }
			set { _drawstatusicon = value; Invalidate(); }
		}

		void Select(Curve[] curves)
		{
			_updating = true;
			BeginUpdate();
			ClearSelected();
			if (curves != null)
				foreach (Curve c in curves)
				{
					int i = Items.IndexOf(c);
					if (i >= 0) SetSelected(i, true);
				}
			EndUpdate();
			_updating = false;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if (!_updating) base.OnSelectedIndexChanged(e);
		}

		protected override void OnSelectedValueChanged(EventArgs e)
		{
			if (!_updating) base.OnSelectedValueChanged(e);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// DrawItem can come with index -1 when the list is empty; such calls are ignored.
			if (e.Index < 0 || e.Index >= Items.Count) return;
			Curve c = (Curve)Items[e.Index];
			Rectangle b = e.Bounds;

			e.DrawBackground();
			float x = b.Left + 2;
			if (_drawstatusicon)
			{
				Image icon = StatusRender.GetIcon(c.Status);
				e.Graphics.DrawImage(icon, x, b.Top + (b.Height - icon.Height) / 2);
				x += icon.Width + 4;
			}

			Brush fb = new SolidBrush(e.ForeColor);
			SizeF ns = e.Graphics.MeasureString(c.Name, e.Font);
			e.Graphics.DrawString(c.Name, e.Font, fb, x, b.Top + (b.Height - ns.Height) / 2);

			if (_drawrange)
			{
				Font font = new Font(e.Font.FontFamily, e.Font.Size * 0.8f);
				string r = c.Data.Range.ToString(HEdit2.Options.View.RoundDepth);
				SizeF rs = e.Graphics.MeasureString(r, font);
				e.Graphics.DrawString(r, font, fb, b.Right - rs.Width - 2, b.Top + (b.Height - rs.Height) / 2);
			}
			e.DrawFocusRectangle();
		}
	}
}
