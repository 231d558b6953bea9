/*
 * Prints one glyph page cut into sheets. AddPages queues one rectangle per sheet. Each OnPrintPage
 * takes the next rectangle, shifts the origin so its corner lands at the sheet's corner, and
 * renders the whole page in millimetres. More sheets are requested while rectangles remain.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace melteNor.HE2.Print
{
	/// <summary>
	/// Класс - параметры печати (специфика HEdit2)
	/// </summary>
	internal sealed class HEPrintDocument : PrintDocument
	{
		PrintPage Page;
		public HEPrintDocument(PrintPage page, PrinterSettings printersettings)
		{
			Page = page;
			PrinterSettings = printersettings;
			string doc = Path.GetFileNameWithoutExtension(Page.Document.FileName);
			// An empty file name leaves just the page name as the document name.
			if (doc != "")
				DocumentName = doc + " " + Page.Name;
			else
				DocumentName = Page.Name;
		}
		Queue<RectangleF> _pages = new Queue<RectangleF>();
		public void AddPages(RectangleF[] pages)
		{
			foreach (RectangleF r in pages)
				_pages.Enqueue(r);
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			// The queue must be filled before printing starts, because Dequeue throws when it is
			// empty.
			var p = _pages.Dequeue();

			e.Graphics.PageUnit = GraphicsUnit.Millimeter;

			e.Graphics.TranslateTransform(-p.X,-p.Y);

			var renderer = new melteNor.HE2.Print.PrintRenderer(e.Graphics);
			renderer.Visit(Page);

			e.HasMorePages = _pages.Count > 0;
			base.OnPrintPage(e);

		}
	}
}
