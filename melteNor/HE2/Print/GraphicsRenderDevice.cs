using System.Drawing;
using System.Drawing.Drawing2D;

namespace melteNor.HE2.Print
{
	public sealed class GraphicsRenderDevice : IRenderDevice
	{
		Graphics g;

		public GraphicsRenderDevice(Graphics gr)
		{
			this.g = gr;
		}

		public void Translate(float x, float y)
		{
			g.TranslateTransform(x, y);
		}

		/// <summary>
		/// libgdiplus places and clips text wrongly in millimetre page units, so the text is drawn in
		/// pixels: the box's corner goes through the current transform, its size is converted by
		/// the DPI. Windows gives the same result.
		/// </summary>
		public void DrawString(string text, Font font, Color color, RectangleF rect, StringFormat format)
		{
			GraphicsState state = g.Save();
			PointF k = Draw.DPI2DPM(g.DpiX, g.DpiY);
			// The unit first: libgdiplus applies it to the transforms as they are set.
			g.PageUnit = GraphicsUnit.Pixel;
			g.TranslateTransform(rect.X, rect.Y);
			g.ScaleTransform(1 / k.X, 1 / k.Y);
			g.ScaleTransform(k.X, k.Y, MatrixOrder.Append);
			using (SolidBrush brush = new SolidBrush(color))
			{
				g.DrawString(text, font, brush, new RectangleF(0, 0, rect.Width * k.X, rect.Height * k.Y), format);
			}
			g.Restore(state);
		}
		public void DrawString(string text, Font font, Color color, float x, float y, StringFormat format)
		{
			// An empty box, as Graphics.DrawString at a point: the text is not wrapped or clipped.
			DrawString(text, font, color, new RectangleF(x, y, 0, 0), format);
		}

		public void DrawRectangle(Pen pen, RectangleF rect)
		{
			g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
		}

		public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
		{
			g.DrawLine(pen, x1, y1, x2, y2);
		}

		public void DrawCurve(Pen pen, PointF[] points)
		{
			// A tension of 0 draws straight segments through the points.
			g.DrawCurve(pen, points, 0f);
		}

		public void FillPolygon(Color color, PointF[] points)
		{
			using (SolidBrush brush = new SolidBrush(color))
			{
				g.FillPolygon(brush, points);
			}
		}


		public RectangleF GetBounds()
		{
			// Returns the visible clip area in the current transform, which includes any earlier
			// Translate.
			return g.VisibleClipBounds;
		}
	}
}
