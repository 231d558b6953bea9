/*
 * Base for tools on a GlyphSurface. Register stores the surface and hooks wheel and key events;
 * UnRegister unhooks them and sets Surface to null, so subclasses must remove their own handlers
 * before calling it. Key down and key up both refresh the Ctrl and Shift flags. The wheel zooms
 * with Ctrl, pans sideways with Shift, and otherwise pans vertically.
 */
using System.Windows.Forms;
using System.Drawing;
using melteNor.HE2.Print;

namespace melteNor.HE2.UI
{
	public abstract class GlyphManipulatorBase : IGlyphManipulator
	{
		protected GlyphSurface Surface;
		protected PrintPage Page { get { return Surface.Page; } }

		protected bool CtrlPressed;
		protected bool ShiftPressed;

		public virtual void Register(GlyphSurface surface)
		{
			Surface = surface;
			Surface.MouseWheel += new MouseEventHandler(DoMouseWheel);
			Surface.KeyDown += new KeyEventHandler(DoKey);
			Surface.KeyUp += new KeyEventHandler(DoKey);
		}

		public virtual void UnRegister()
		{
			Surface.MouseWheel -= new MouseEventHandler(DoMouseWheel);
			Surface.KeyDown -= new KeyEventHandler(DoKey);
			Surface.KeyUp -= new KeyEventHandler(DoKey);

			Surface = null;
		}

		private void DoKey(object sender, KeyEventArgs e)
		{
			CtrlPressed = e.Control;
			ShiftPressed = e.Shift;
		}

		private void DoMouseWheel(object sender, MouseEventArgs e)
		{
			// Integer division: a Delta of 120 gives 12, so Ctrl zooms by a factor of 1.12 and
			// -120 by 0.88. Shift moves the origin by -12 in X, and no modifier moves it by -12 in
			// Y.
			if (CtrlPressed)
				Zoom(e.Delta / 10);

			else if (ShiftPressed)
				Shift(- e.Delta / 10, 0);

			else
				Shift(0, - e.Delta / 10);
		}

		private void Shift(int x, int y)
		{
			PointF P = Surface.Origin;
			P.X += x;
			P.Y += y;
			Surface.Origin = P;
		}

		private void Zoom(int direction)
		{
			Surface.Zoom *= (100f + direction) / 100f;
		}
	}
}
