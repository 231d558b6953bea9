/*
 * Base class for mouse and keyboard tools on a curve surface. The constructor subscribes its
 * handlers to the surface's paint, mouse and key events, and UnRegister removes them. Each paint
 * draws the background, grid lines and curves, then the current selector's layer, the subclass's
 * OnPaint layer, user marks, ranges and stats. The OnMouseDown and OnMouseMove hooks run before
 * the default handling, and returning true skips it. A left press creates a selector, a drag moves
 * it and a release commits it; leaving the surface or pressing Escape cancels it, and Delete
 * deletes it.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using melteNor.HE2.Data;
using melteNor.HE2;

namespace melteNor.HE2.UI
{
	abstract class CurveManipulatorBase
	{
		#region Protected members
		protected CurveViewSurface Surface;

		protected Cursor DefaultCursor = Cursors.Arrow;
		#endregion

		// Interface
		public CurveManipulatorBase(CurveViewSurface surface)
		{
			Surface = surface;

			// The surface keeps these handlers, and so this object, until UnRegister is called.
			Surface.Paint += new PaintEventHandler(DoPaint);

			Surface.MouseDown += new MouseEventHandler(DoMouseDown);
			Surface.MouseMove += new MouseEventHandler(DoMouseMove);
			Surface.MouseUp += new MouseEventHandler(DoMouseUp);
			Surface.MouseLeave += new EventHandler(DoMouseLeave);

			Surface.KeyDown += new KeyEventHandler(DoKeyDown);
		}

		public virtual void UnRegister()
		{
			// Fresh delegates remove the handlers added in the constructor because delegate
			// equality compares target and method, not instance.
			Surface.Paint -= new PaintEventHandler(DoPaint);

			Surface.MouseDown -= new MouseEventHandler(DoMouseDown);
			Surface.MouseMove -= new MouseEventHandler(DoMouseMove);
			Surface.MouseUp -= new MouseEventHandler(DoMouseUp);
			Surface.MouseLeave -= new EventHandler(DoMouseLeave);

			Surface.KeyDown -= new KeyEventHandler(DoKeyDown);
		}

		private Selector _selector;
		public Selector Selector
		{
			get { return _selector; }
			// Every assignment clears the surface's context menu, so the right-click branch of
			// DoMouseDown starts from no menu before choosing one.
			set
			{
				Surface.ContextMenuStrip = null;
				_selector = value;
			}
		}

		protected virtual void OnPaint(CurveGraphics g, Point pos) { }
		protected virtual bool OnMouseDown(MouseEventArgs e) { return false;}
		protected virtual bool OnMouseMove(MouseEventArgs e) { return false; }

		#region Events

		private void DoPaint(object sender, PaintEventArgs e)
		{
			// With no visible depth nothing is drawn, not even the white fill below.
			if (Surface.VisibleDepth.IsNull)
				return;

			CurveGraphics g = new CurveGraphics(e.Graphics, Surface);
			if (HEdit2.Document != null)
			{
				g.DrawBackground();
				g.DrawLines();

				g.DrawCurves(Surface.Curves, ActiveCurve, ActiveDepth);

				// Взаимодействие с мышью : добавочный слой
				if (Selector != null)
					Selector.Draw(g);

				// LastPoint is (-1, -1) while the pointer is outside the surface, so overrides can
				// tell that case apart.
				OnPaint(g, LastPoint);
				g.DrawUserMarks(Surface.Marks);
				g.DrawUserRanges(Surface.Ranges);
				g.DrawStats();
			}
			else
				g.FillBackGroundRange(Surface.VisibleDepth, Color.White);
		}

		private void DoMouseDown(object sender, MouseEventArgs e)
		{
			if (OnMouseDown(e))
				return;

			switch (e.Button)
			{
				case MouseButtons.Left:
					Selector = Selector.CreateDefault(Surface, e.Location, false);
					break;

				case MouseButtons.Right:
					double depth = Surface.Y2Depth(e.Y);
					Range range = HEdit2.Selected.Depth;

					// A right click inside the selected depth range keeps the current selector and
					// shows the selection menu.
					if (range.Contains(depth))
					{
						Surface.ContextMenuStrip = Surface.DefaultSelectedMenu;
						break;
					}

					// The setter has already cleared the menu. A selector's own menu comes first,
					// and if there is none or it is null, the choice falls back to whether any
					// depth is selected.
					Selector = Selector.CreateDefault(Surface, e.Location, true);
					if (Selector != null)
						Surface.ContextMenuStrip = Selector.Menu;

					if (Surface.ContextMenuStrip == null)
					{
						if ( HEdit2.Selected.Depth.IsNull)
							Surface.ContextMenuStrip = Surface.DefaultMenu;
						else
							Surface.ContextMenuStrip = Surface.DefaultSelectedMenu;
					}
					break;
			}
		}

		Point LastPoint = new Point(-1, -1);
		private void DoMouseMove(object sender, MouseEventArgs e)
		{
			// The position is stored and the status text is updated before the hook, so both
			// happen even when a subclass claims the move.
			LastPoint = e.Location;
			StatusText(e.X, e.Y);

			if (OnMouseMove(e))
				return;

			switch(e.Button)
			{
				case MouseButtons.Left:
					if (Selector != null)
					{
						Selector.Drag(Surface, e.Location);
						Surface.Invalidate();
					}
					break;

				case MouseButtons.None:
					Surface.Cursor = Selector.GetCursor(Surface, e.Location, DefaultCursor);
					break;
			}
		}

		private void DoMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (Selector != null)
				{
					// Commit returns the selector to keep using, and that may be null.
					Selector = Selector.Commit();

					Surface.Invalidate();
				}
			}
		}

		private void DoMouseLeave(object sender, EventArgs e)
		{
			LastPoint = new Point( -1, -1);
			if (Selector != null)
			{
				Selector.Cancel();
				Selector = null;
				Surface.Invalidate();
			}
		}

		private void DoKeyDown(object s, KeyEventArgs e)
		{
			// Only Escape and Delete act, but any key pressed while a selector exists causes a
			// repaint.
			if (Selector == null) return;

			switch (e.KeyCode)
			{
				case Keys.Escape:
					Selector.Cancel();
					Selector = null;
					break;

				case Keys.Delete: // Удаление
					Selector.Delete();
					Selector = null;
					break;
			}
			Surface.Invalidate();
		}
		#endregion

		#region Public Members
		private Curve _activecurve;
		public Curve ActiveCurve
		{
			get { return _activecurve; }
			set
			{
				// Repaints only when the curve actually changes.
				if (value == _activecurve)
					return;

				_activecurve = value;
				Surface.Invalidate();
			}
		}

		/// <summary>
		/// Uses the selected depth when there is one, and otherwise the visible depth.
		/// </summary>
		public Range ActiveDepth
		{
			get
			{
				if (HEdit2.Selected.Depth.IsNull)
					return Surface.VisibleDepth;

				return HEdit2.Selected.Depth;
			}
		}

		/// <summary>
		/// Returns the first curve, in Surface.Curves order, that the surface's hit test catches at
		/// this point. X is converted with each curve's own value range, because every curve has
		/// its own horizontal scale. A point outside ActiveDepth returns null.
		/// </summary>
		public Curve GetCurve(Point pos)
		{
			double depth = Surface.Y2Depth(pos.Y);
			if (!ActiveDepth.Contains(depth))
				return null;

			float value;
			foreach (Curve crv in Surface.Curves)
			{
				value = Surface.X2Value(pos.X, crv.ValueRange);
				if (Surface.CurveCatch(crv, depth, value))
					return crv;
			}
			return null;
		}

		/// <summary>
		/// Null curve gives Range.Null. With no selection it returns the curve's whole data range;
		/// otherwise it combines the selection with that range through the Range &amp; operator.
		/// </summary>
		public Range GetActiveDepth(Curve crv)
		{
			if (crv == null)
				return Range.Null;

			if (HEdit2.Selected.Depth.IsNull)
				return crv.Data.Range;

			return HEdit2.Selected.Depth & crv.Data.Range;
		}
		#endregion


		#region Text : x - value, y - depth, st - status

		protected void StatusText(int x, int y)
		{
			StringBuilder txt = new StringBuilder();
			txt.AppendFormat("{0}m:", Str.ToString(Surface.Y2Depth(y), HEdit2.Options.View.RoundDepth));

			foreach (Curve crv in Surface.Curves)
			{
				// Argument 2 is the value and 1 is the dimension, so a depth of 1520.25 and a
				// curve A in unit u reading 3.4 give "1520.25m:  A:3.4u".
				txt.AppendFormat("  {0}:{2}{1}", crv.Name, crv.Dimension,
					Str.ToString(Surface.X2Value(x, crv.ValueRange), HEdit2.Options.View.RoundValue));
			}

			HEdit2.SetHint(txt.ToString());
		}
		#endregion

	}
}
