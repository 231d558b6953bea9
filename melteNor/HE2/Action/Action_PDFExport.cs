using System;
using System.Diagnostics;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using melteNor.HE2.Print;
using System.IO;
using System.Windows.Forms;

namespace melteNor.HE2.Action
{
	/// <summary>
	/// Экспорт страницы в PDF-формат
	/// </summary>
	sealed class Action_PDFExport : ActionBase
	{
		public Action_PDFExport()
			: base( "Page.Export.PDF", "Экспорт в PDF", Page_Icons.Page_ExportPdf, false )
		{ }

		public override bool Enabled
		{
			get { return HEdit2.Selected.Page != null && HEdit2.Mode == HeMode.Page; }
		}

		protected override bool DoExecute()
		{
			PrintPage page = HEdit2.Selected.Page;

			// Путь к файлу
			string path = QuerySaveFile();
			if ( path == null )
				return false;

			// Вне Windows у PDFsharp нет системных шрифтов: шрифты даёт резервный распознаватель из пакета
			if ( GlobalFontSettings.FontResolver == null && Environment.OSVersion.Platform != PlatformID.Win32NT )
				GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();

			// Создаем PDF-документ
			PdfDocument doc = new PdfDocument();
			doc.PageMode = PdfPageMode.UseNone;
			doc.Info.Title = page.Name;
			doc.Info.Creator = "Hole Editor 2";

			// Страница по размеру печатной страницы при шкале 1:1
			PdfPage pdfPage = doc.AddPage();
			pdfPage.Width = page.Width*PDFRenderDevice.Points2Mm;
			pdfPage.Height = page.Height*PDFRenderDevice.Points2Mm;
			
			// Создаем устройство рендеринга и экспортируем документ
			PDFRenderDevice pdfRenderDevice = new PDFRenderDevice( pdfPage );
			PrintRenderer view = new PrintRenderer( pdfRenderDevice );
			view.Visit( page );

			// Сохранение документа
			doc.Save( path );
			melteNor.Utils.Shell.Open( path );
			return true;
		}

		/// <summary>
		/// Запросить файл для сохранения
		/// </summary>
		/// <returns>имя файла или null</returns>
		private string QuerySaveFile()
		{
			SaveFileDialog dlg = new SaveFileDialog();

			dlg.Filter = "(PDF)|*.pdf";
			if ( dlg.ShowDialog() == DialogResult.OK )
				return Path.ChangeExtension( dlg.FileName, ".pdf" );

			return null;
		}
	}
}
