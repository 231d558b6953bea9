using System.Drawing;
using System.Drawing.Imaging;

namespace melteNor
{
	/// <summary>
	/// Общие функции для всякого рода рисования
	/// </summary>
	public static class Draw
	{
		/// <summary>
		/// reals size in mm of the text selected by font
		/// </summary>
		/// <param name="text">text</param>
		/// <param name="font">font</param>
		/// <returns>SizeF of the text in mm</returns>
		public static SizeF GetTextSizeMm(string text, Font font)
		{
			// Measured in pixels and converted: libgdiplus gives pixels for millimetre page units too
			// and ignores a bitmap's resolution when it measures.
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics G = Graphics.FromImage(bitmap))
			{
				SizeF size = G.MeasureString(text, font);
				PointF dpm = DPI2DPM(G.DpiX, G.DpiY);
				return new SizeF(size.Width / dpm.X, size.Height / dpm.Y);
			}
		}

		/// <summary>
		/// gets screen DPI (dots per inch)
		/// </summary>
		public static PointF ScreenDPI
		{
			get
			{
				using (Bitmap bitmap = new Bitmap(1, 1))
				using (Graphics G = Graphics.FromImage(bitmap))
				{
					return new PointF(G.DpiX, G.DpiY);
				}
			}
		}

		/// <summary>
		/// get screen DPM (dots per milimeter)
		/// </summary>
		public static PointF ScreenDPM
		{
			get
			{
				PointF dpi = ScreenDPI;
				return DPI2DPM(dpi.X, ScreenDPI.Y);
			}
		}

		/// <summary>
		/// dots per inch to dots per miilimeter
		/// </summary>
		public static PointF DPI2DPM(float dpiX, float dpiY)
		{
			return new PointF(dpiX / 25.4f, dpiY / 25.4f);
		}

		/// <summary>
		/// creates the "average" color between 2
		/// </summary>
		public static Color GetAvgColor(Color cl1, Color cl2)
		{
			return Color.FromArgb((cl1.R + cl2.R) / 2, (cl1.G + cl2.G) / 2, (cl1.B + cl2.B) / 2);
		}
	}
}
