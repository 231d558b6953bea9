/*
 * Claims every mouse press and move, so the base never starts or drags a selector, while painting
 * and status text still run.
 */
using System.Windows.Forms;

namespace melteNor.HE2.UI
{
	class CurveViewManipulator : CurveManipulatorBase
	{
		public CurveViewManipulator(CurveViewSurface surface)
			: base(surface)
		{
		}

		protected override bool OnMouseDown(MouseEventArgs e)
		{
			return true;
		}

		protected override bool OnMouseMove(MouseEventArgs e)
		{
			return true;
		}
	}
}
