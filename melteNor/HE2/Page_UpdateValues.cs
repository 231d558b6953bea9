/*
 * Walks every page of a document and calls Update on each text box it reaches, before descending
 * into that box's children.
 */
using melteNor.HE2.Print;

namespace melteNor.HE2
{
	/// <summary>
	/// Выполнение замены в документе
	/// обновление полей
	/// %xxx%
	/// </summary>
	class Page_UpdateValues : GlyphVisitor
	{
		Document _doc;
		Page_UpdateValues(Document doc)
		{
			_doc = doc;
		}
		public static void Execute(Document doc)
		{
			Page_UpdateValues exec = new Page_UpdateValues(doc);
			foreach (PrintPage page in doc.Pages)
			{
				exec.Visit(page);
			}
		}
		public override void VisitText(PrintTextBox text)
		{
			text.Update();
			base.VisitText(text);
		}
	}
}
