using System;
using System.Windows.Forms;
using System.Drawing;
using melteNor.HE2.Lyth;
using melteNor.HE2.Data;


namespace melteNor.HE2.UI
{
	/// <summary>
	/// Панель просмотра литологии.
	/// </summary>
	public class LythViewSurface : ViewSurface
	{
		LythCol	_lyth;	// Отображаемая литологическая информация
		/// <summary>
		/// Held only to keep the hand alive for the life of the surface; the constructor attaches
		/// it to this panel and nothing else reads the field.
		/// </summary>
		private object _manipulator;

		//-----------------------------------------------
		public LythViewSurface()
		{
			_manipulator = new SurfaceHand(this);
		}
		//-----------------------------------------------
		/// <summary>
		/// Отображаемая литологическая информация.
		/// </summary>
		public LythCol Lyth
		{
			get { return _lyth; }
			set
			{
				_lyth = value;

				// A null column resets the full depth to Range.Null so later scrolling and
				// painting never use the range of a column that is gone.
				if (value != null) FullDepth = value.Range;
				else FullDepth = Range.Null;

				// Invalidate after FullDepth is set, so the repaint draws the new column over its
				// new depth range.
				Invalidate();
			}
		}

		//-----------------------------------------------
		#region Обработка событий

		/// <summary>
		/// Рисование панели.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// For some reason we are redrawn and farther drawing member
			// may throw Exception "Object reference not set to an instance of an object"
            if (ClientSize.Width == 0) return;

			// Background
			using (SolidBrush back = new SolidBrush(BackColor))
				e.Graphics.FillRectangle(back, ClientRectangle);

			// View Lyth
			if (_lyth != null) _lyth.Draw(e.Graphics, VisibleDepth, ClientRectangle);

			// View dependent objects
			base.OnPaint(e);
		}
		#endregion
	}
}
