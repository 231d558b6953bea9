/*
 * Keeps an ordered list of print pages for one document. Adding a page attaches it to that
 * document and reruns the page value update; removing a page detaches it.
 */
using System.Collections.Generic;
using System.Collections;

namespace melteNor.HE2.Print {
	public class PageList : IEnumerable {
		private Document _document;
		private List<PrintPage> _pages = new List<PrintPage>();

		public PageList(Document document) {
			_document = document;
		}

		/// <summary>
		/// Each copy is added before it takes the source page's values, so it is already attached
		/// to this list's document while Assign runs.
		/// </summary>
		public void Assign(PageList source) {
			_pages.Clear();
			foreach (PrintPage page in source) {
				PrintPage copy = new PrintPage();
				Add(copy);
				copy.Assign(page);
			}
		}

		public Document Document {
			get { return _document; }
		}

		public void Add(PrintPage page) {
			_pages.Add(page);
			page.SetDocument(Document);
			Page_UpdateValues.Execute(Document);
		}

		/// <summary>
		/// Only a page that was actually in the list is detached; for any other page this returns
		/// false.
		/// </summary>
		public bool Remove(PrintPage page) {
			bool ok = _pages.Remove(page);
			if (ok) {
				page.SetDocument(null);
			}
			return ok;
		}

		System.Collections.IEnumerator IEnumerable.GetEnumerator() {
			return _pages.GetEnumerator();
		}

		public int Count {
			get {
				return _pages.Count;
			}
		}

		public PrintPage this[int idx] {
			get {
				return _pages[idx];
			}
		}
	}
}
