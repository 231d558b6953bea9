/*
 * Hand tool for the print surface: dragging with the left button pans the view, and the page under
 * the pointer is tracked. Register adds paint, move and leave handlers to the base's wheel and key
 * handlers and sets the hand cursor. Painting fills the page bounds white, renders the page and
 * its rulers, and draws page bounds when the PageBreaks option is on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Print;

namespace melteNor.HE2.UI
{
	public sealed class GlyphHandManipulator : GlyphManipulatorBase
	{
		private int _hoveredpage = -1;
		private int HoveredPage
		{
			get { return _hoveredpage; }
			set
			{
				// Repaints only when the hovered index actually changes.
				if (value != _hoveredpage)
				{
					_hoveredpage = value;
					Surface.Invalidate();
				}
			}
		}

		public override void Register(GlyphSurface surface)
		{
			base.Register(surface);

			Surface.Paint += new PaintEventHandler(DoPaint);
			Surface.MouseMove += new MouseEventHandler(DoMouseMove);
			Surface.MouseLeave += new EventHandler(DoMouseLeave);
			Surface.Cursor = Cursors.Hand;
		}

		public override void UnRegister()
		{
			Surface.Paint -= new PaintEventHandler(DoPaint);
			Surface.MouseMove -= new MouseEventHandler(DoMouseMove);
			Surface.MouseLeave -= new EventHandler(DoMouseLeave);
			// The base clears Surface, so this class removes its own handlers first.
			base.UnRegister();
		}

		private void DoPaint(object sender, PaintEventArgs e)
		{
			if (Page == null)
				return;

			Surface.BeginPaint(e.Graphics);

			e.Graphics.FillRectangle(Brushes.White, Page.Bounds);

			var glyphDraw = new PrintRenderer(e.Graphics);
			glyphDraw.Visit(Page);
			glyphDraw.DrawRullers(Page);

			if (HEdit2.Options.View.PageBreaks)
				glyphDraw.DrawPageBounds(Page, Color.LightGray);
		}

		private PointF LastPoint = new PointF(-1, -1);

		private void DoMouseMove(object sender, MouseEventArgs e)
		{
			PointF point = Surface.Px2Mm(e.Location);

			if (e.Button == MouseButtons.Left)
			{
				// The origin moves by the last position minus the current one, in millimetres.
				// Moving from 10 to 12 mm in X lowers Origin.X by 2, so the content follows the
				// pointer.
				PointF diff = new PointF(LastPoint.X - point.X, LastPoint.Y - point.Y);
				PointF p = Surface.Origin;
				Surface.Origin = new PointF(p.X + diff.X, p.Y + diff.Y);
			}

			int i = 0;
			bool found = false;
			foreach (RectangleF rfCurrent in Printer.GetPagesBounds())
			{
				// Edges count as inside; the first matching page index wins, and no match gives
				// -1.
				if (rfCurrent.Left <= point.X && point.X <= rfCurrent.Right &&
					rfCurrent.Top <= point.Y && point.Y <= rfCurrent.Bottom)
				{
					HoveredPage = i;
					found = true;
					break;
				}

				i++;
			}
			if (!found)
				HoveredPage = -1;

			// Px2Mm is called again after Origin may have changed, so the next drag difference is
			// measured against the new origin and not the stale point.
			LastPoint = Surface.Px2Mm(e.Location);
		}

		private void DoMouseLeave(object sender, EventArgs e)
		{
			HoveredPage = -1;
		}

	}
}
