/*
 * Static print helper built around one PrinterSettings object that both the setup and print
 * dialogs share. The page size in millimetres is cached and refreshed at type initialisation,
 * after setup is confirmed and after the print dialog is confirmed. The selected PrintPage is cut
 * into sheet-sized rectangles, tiled first down and then across, with each sheet overlapping the
 * last by PageMargin. The number of rectangles bounds the dialog's page range, and the chosen ones
 * go to HEPrintDocument.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;
using melteNor;
using melteNor.UI;
using melteNor.HE2;

namespace melteNor.HE2.Print {
	public static class Printer {
		#region Members

		/// <summary>
		/// PrintableArea and PaperSize are in hundredths of an inch; one hundredth is 0.254 mm.
		/// </summary>
		private const float hinch = 0.254f;

		static PrinterSettings PrinterSettings;
		private static SizeF _pagesize;

		#endregion Members

		#region Constructor

		/// <summary>
		/// Printer errors are shown to the user instead of failing type initialisation; the page
		/// size then stays empty.
		/// </summary>
		static Printer() {
			PrinterSettings = new PrinterSettings();
			
			try {
				Update();
			}
			catch (Exception e) {
				MessageBox.Show(e.Message);
			}
		}

		#endregion Constructor

		#region Properties

		private static PageSettings PageSettings {
			get { return PrinterSettings.DefaultPageSettings; }
		}

		public static SizeF PageSize {
			get { return _pagesize; }
		}
		
		#endregion Properties

		#region Methods

		public static bool ShowSetupDialog() {
			using (PrintSetupForm dlg = new PrintSetupForm(PrinterSettings)) {
				if (dlg.ShowDialog() == DialogResult.OK) {
					Update();
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// The page count is taken from the cached size before the dialog opens, so a printer
		/// changed inside the dialog updates the size only for the print itself.
		/// </summary>
		public static bool Print() {
			PrintPage page = HEdit2.Selected.Page;

			using (PrintDialog Dlg = new PrintDialog()) {
				Dlg.UseEXDialog = true;
				Dlg.PrinterSettings = PrinterSettings;
				Dlg.AllowSomePages = true;
				Dlg.PrinterSettings.MinimumPage = 1;
				Dlg.PrinterSettings.MaximumPage = GetPageCount(page);
				Dlg.PrinterSettings.FromPage = Dlg.PrinterSettings.MinimumPage;
				Dlg.PrinterSettings.ToPage = Dlg.PrinterSettings.MaximumPage;

				if (Dlg.ShowDialog() == DialogResult.OK) {
					Update();
					Print(page, Dlg.PrinterSettings);
					return true;
				}
				return false;
			}
		}

		private static void Print(PrintPage page, PrinterSettings ps) {
			HEPrintDocument doc = new HEPrintDocument(page, ps);
			// Selection and any other range throw, so only all pages or a page span can be
			// printed.
			switch (ps.PrintRange) {
				case PrintRange.AllPages:
					doc.AddPages(GetPagesBounds(page));
					break;
				case PrintRange.SomePages:
					doc.AddPages(GetPagesBounds(page, ps.FromPage, ps.ToPage));
					break;
				case PrintRange.Selection:
				default:
					throw new Exception("Unsupported");
			}

			doc.Print();
		}

		static void Update() {
			_pagesize = GetPageSize(PrinterSettings);
		}

		public static RectangleF[] GetPagesBounds() { 
			return GetPagesBounds(HEdit2.Selected.Page);
		}

		/// <summary>
		/// Возвращает границы листов PrintPage с номерами from..to
		/// </summary>
		/// <param name="from">Номер 1го документа 1..n</param>
		/// <param name="to"> Номер последнего документа 1..n</param>
		private static RectangleF[] GetPagesBounds(PrintPage page, int from, int to) {
			// The numbers are 1-based and inclusive: from 2 to 3 out of five sheets returns the
			// second and third.
			List<RectangleF> list = new List<RectangleF>();

			int i = 1;
			foreach(RectangleF b in GetPagesBounds(page)){
				if(from <= i && i <= to){
					list.Add(b);
				}
				i++;
			}

			return list.ToArray();
		}

		// Вычисляет размеры листов страницы 
		public static RectangleF[] GetPagesBounds(PrintPage page) {

			// Sheets start at the page origin with the cached page size. A null page gives an
			// empty array, and the dialog's maximum page is then 0.
			List<RectangleF> list = new List<RectangleF>();
			RectangleF b = new RectangleF(new Point(0, 0), PageSize);

			bool next_page = page != null;
			while (next_page) {
				list.Add(b);
				next_page = false;

				// Example: sheet height 270 and margin 10 put the next sheet's top at 260, so 10
				// mm print on both sheets. A sheet no larger than the margin would not move forward.
				if ( b.Bottom < page.Bounds.Bottom && b.Height > HEdit2.Options.Print.PageMargin) {
					b.Y = b.Bottom - HEdit2.Options.Print.PageMargin;
					next_page = true;
					continue;
				}
			
				// Once a column reaches the page bottom, the next sheet returns to the top and
				// moves right by its width minus the margin. The loop ends when neither the bottom
				// nor the right edge has been reached yet.
				if (b.Right < page.Bounds.Right && b.Width > HEdit2.Options.Print.PageMargin) {
					b.Y = 0f;
					b.X = b.Right - HEdit2.Options.Print.PageMargin;
					next_page = true;
					continue;
				}
			}

			return list.ToArray();
		}

		/// <summary>
		/// Возвращает число Листов под странице
		/// </summary>
		private static int GetPageCount(PrintPage page) {
			// Counts the sheets by enumerating them; the result equals the length of the bounds
			// array.
			int count = 0;
			foreach (RectangleF rect in GetPagesBounds(page)) {	
				count++;
			}
			return count;
		}

		static SizeF GetPageSize(PrinterSettings settings) {
			SizeF sz = settings.DefaultPageSettings.PrintableArea.Size;
			// Mono leaves PrintableArea empty: the whole paper sheet, turned with the orientation, is printable
			if (sz.IsEmpty && settings.IsValid) {
				PageSettings pg = settings.DefaultPageSettings;
				sz = pg.Landscape ? new SizeF(pg.PaperSize.Height, pg.PaperSize.Width) : new SizeF(pg.PaperSize.Width, pg.PaperSize.Height);
			}
			// Example: 827 hundredths of an inch × 0.254 = 210.058 mm.
			return new SizeF(sz.Width * hinch, sz.Height * hinch);
		}

		#endregion Methods
	}

}
