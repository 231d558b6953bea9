/*
 * Lets the user drag a curve's fill level sideways with the mouse. Select hit-tests a mouse point
 * and returns a mover only when fill display is on, the curve has a fill value, the pointer X is
 * near that value and the pointer depth lies in one of the curve's data ranges. Creating the mover
 * opens a full undo record. Each Drag rewrites the fill value and repaints, and Commit closes the
 * undo record.
 */
using System;
using System.Drawing;
using melteNor;
using melteNor.HE2.Data;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Орган для перетаскивания заливки.
	/// </summary>
	internal class CurveFillMover : Selector
	{
		private Curve _curve = null;

		//----------------------------
		protected CurveFillMover(Curve crv)
		{
			_curve = crv;
			HEdit2.Undo.CreateFullUndo("Заливка");
		}

		//-------------------------------------------------
		public static Selector Select(CurveViewSurface s, Point	pos, Curve crv)
		{
			// Check Allowed
			if (!HEdit2.Options.View.CurveFill) return null;
			if (Single.IsNaN(crv.Fill.Value)) return null;

			// Catch test
			float v = s.X2Value(pos.X, crv.ValueRange);
			if(s.ValueCatch(crv, crv.Fill.Value, v))
			{
				double d = s.Y2Depth(pos.Y);
				foreach (Range r in crv.Data.GetRanges())
				{
					if (r.Contains(d))
					{
						return new CurveFillMover(crv);
					}
				}
			}

			return null;
		}

		//-------------------------------------
		/// <summary>
		/// Вызывается пока тянем.
		/// </summary>
		public override void Drag(CurveViewSurface s, Point pos)
		{
			// The value is rounded to RoundValue decimal places, so a pointer that maps to 12.3456
			// gives 12.35 when RoundValue is 2.
			_curve.Fill.Value = (float)Math.Round((double)s.X2Value(pos.X, _curve.ValueRange), HEdit2.Options.View.RoundValue);
			_curve.Data.Modified = true;

			s.Invalidate();

			base.Drag(s, pos);
		}

		/// <summary>
		/// Вызывается по завершении перетаскивания.
		/// </summary>
		public override Selector Commit()
		{
			HEdit2.Undo.Commit();

			return base.Commit();
		}
	}
}
