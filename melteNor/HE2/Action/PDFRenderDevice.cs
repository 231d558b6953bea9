/*
 * Draws print pages into a PDF by implementing IRenderDevice on a PDFsharp XGraphics, which
 * PrintRenderer calls. Each call converts the System.Drawing pen, font, color or string format
 * into a PDFsharp object before drawing. When built from a PdfPage, the device works in
 * millimetres, while the caller sizes the page in points using Points2Mm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;

using melteNor.HE2.Print;

namespace melteNor.HE2.Action
{
	/// <summary>
	/// Устройство рендеринга для печати на PDF
	/// </summary>
	sealed class PDFRenderDevice : IRenderDevice
	{
		/// <summary>
		/// Пересчет из 1/mm в 1/pt
		/// </summary>
		public const double Points2Mm = 2.835;

		/// <summary>
		/// Every drawing call goes through this graphics object.
		/// </summary>
		XGraphics g;
		XTextFormatter tf;

		/// <summary>
		/// Создание объекта
		/// </summary>
		/// <param name="xg">графическое устройство</param>
		public PDFRenderDevice( XGraphics xg )
		{
			g = xg;
			tf = new XTextFormatter( g );
		}

		/// <summary>
		/// Создание объекта
		/// </summary>
		/// <param name="page">страница PDF-документа</param>
		public PDFRenderDevice( PdfPage page )
		{
			// Millimetre units let the renderer's page coordinates map 1:1 onto the PDF page.
			g = XGraphics.FromPdfPage( page, XGraphicsUnit.Millimeter );
			tf = new XTextFormatter( g );
		}

		#region IRenderDevice Members

		public void Translate( float x, float y )
		{
			g.TranslateTransform( x, y );
		}

		/// <summary>
		/// Lays out multi-line text by hand: it splits on "\n", measures each line, places the
		/// block vertically, then aligns each line horizontally.
		/// </summary>
		public void DrawString( string text, Font font, Color color, RectangleF rect, StringFormat format )
		{
			XFont xFont = MakeXFont( font );

			// Разбиение строки
			String[] toks = Str.Split( text, "\n" );

			// Вычисление полного размера
			XSize[] szs = new XSize[toks.Length];
			double fullHeight = 0.0;
			for ( int i = 0; i < toks.Length; i++ )
			{
				// An empty line is measured as "A" so it still takes up a line's height.
				if ( toks[i].Length == 0 )
					szs[i] = g.MeasureString( "A", xFont );
				else
					szs[i] = g.MeasureString( toks[i], xFont );

				fullHeight += szs[i].Height;
			}

			// Выравнивание по вертикали и отступ неполной строки
			double y = rect.Top;
			// Near alignment keeps y at the top. Example: three lines of height 5 in a rect with
			// top 10 and height 30, centred, give y = 10 + 15 - 7.5 = 17.5.
			switch ( format.LineAlignment )
			{
				case StringAlignment.Center:
					y = rect.Top + rect.Height / 2.0 - fullHeight / 2.0;
					break;
				case StringAlignment.Far:
					y = rect.Bottom - fullHeight;
					break;
			}

			// Печать строк
			for ( int i = 0; i < toks.Length; i++ )
			{
				double x = rect.Left;
				switch ( format.Alignment )
				{
					case StringAlignment.Center:
						x = rect.Left + rect.Width / 2.0 - szs[i].Width / 2.0;
						break;
					case StringAlignment.Far:
						x = rect.Right - szs[i].Width;
						break;
				}
				// y is advanced first, so it marks the bottom of the line, and the text is drawn a
				// fifth of the line height above it. With the example above, the first line is
				// drawn at 22.5 - 1 = 21.5.
				y += szs[i].Height;
				g.DrawString( toks[i], xFont, MakeXBrush( color ), x, y - szs[i].Height / 5.0 );
			}
		}

		public void DrawString( string text, Font font, Color color, float x, float y, StringFormat format )
		{
			g.DrawString( text, MakeXFont( font ), MakeXBrush( color ), x, y, MakeXFormat( format ) );
		}

		public void DrawRectangle( Pen pen, RectangleF rect )
		{
			g.DrawRectangle( MakeXPen( pen ), rect.X, rect.Y, rect.Width, rect.Height );
		}

		public void DrawLine( Pen pen, float x1, float y1, float x2, float y2 )
		{
			g.DrawLine( MakeXPen( pen ), x1, y1, x2, y2 );
		}

		public void DrawCurve( Pen pen, PointF[] points )
		{
			// A tension of 0 draws straight segments between the points.
			g.DrawCurve( MakeXPen( pen ), Array.ConvertAll( points, p => new XPoint( p.X, p.Y ) ), 0.0 );
		}

		public void FillPolygon( Color color, PointF[] points )
		{
			// Uses a brush only, so the polygon is filled with no outline, using winding fill.
			g.DrawPolygon( MakeXBrush( color ), Array.ConvertAll( points, p => new XPoint( p.X, p.Y ) ), XFillMode.Winding );
		}

		public RectangleF GetBounds()
		{
			XSize rect = g.PageSize;
			return new RectangleF( 0, 0, (float)rect.Width, (float)rect.Height );
		}
		#endregion

		#region Вспомогательные функции

		XPen MakeXPen( Pen pen )
		{
			// The full ARGB value is copied, so alpha is kept. The dash-style cast below maps by
			// numeric enum value.
			XColor xColor = XColor.FromArgb( pen.Color.ToArgb() );
			XPen xPen = new XPen( xColor, pen.Width );
			xPen.DashStyle = (XDashStyle)pen.DashStyle;

			return xPen;
		}

		XFont MakeXFont( Font font )
		{
			// Font sizes are in points but the graphics work in millimetres; a 12 pt font becomes
			// 12 / 2.835 ≈ 4.23.
			double size = font.Size / Points2Mm;

			// Создаем параметры шрифта
			XPdfFontOptions options = new XPdfFontOptions( PdfFontEncoding.Unicode );
			return new XFont( font.FontFamily.Name, size, (XFontStyleEx)font.Style, options );
		}

		XBrush MakeXBrush( Color color )
		{
			return new XSolidBrush( XColor.FromArgb( color.ToArgb() ) );
		}

		XStringFormat MakeXFormat( StringFormat f )
		{
			XStringFormat fmt = new XStringFormat();
			fmt.Alignment = (XStringAlignment)f.Alignment;
			fmt.LineAlignment = (XLineAlignment)f.LineAlignment;

			return fmt;
		}

		#endregion
	}
}
