using System.Drawing;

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

		public void DrawString(string text, Font font, Color color, RectangleF rect, StringFormat format)
		{
			// A new brush is created on every call and is never disposed.
			g.DrawString(text, font, new SolidBrush(color), rect, format);
		}
		public void DrawString(string text, Font font, Color color, float x, float y, StringFormat format)
		{
			g.DrawString (text, font, new SolidBrush(color), x, y, format);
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
			g.FillPolygon(new SolidBrush(color), points);
		}


		public RectangleF GetBounds()
		{
			// Returns the visible clip area in the current transform, which includes any earlier
			// Translate.
			return g.VisibleClipBounds;
		}
	}
}
