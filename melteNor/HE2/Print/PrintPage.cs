/*
 * Root glyph of a printed page: it holds its rulers and a document reference that only this
 * assembly can set. Its width comes from the print options. Update stacks the children top to
 * bottom at full page width and sets the page height to their total.
 */
using System.Drawing;

namespace melteNor.HE2.Print
{
	public sealed class PrintPage : Glyph
	{
		Document _document = null;
		string _name = "Page";
		PrintRullerList _rullers = new PrintRullerList();

		public PrintPage()
		{
			_bounds.Width = HEdit2.Options.Print.PageWidth;
		}

		public override Document Document => _document;

		public PrintRullerList Rullers => _rullers;

		public override void Assign(Glyph source)
		{
			PrintPage src = source as PrintPage;
			this.Name = src.Name;
			_rullers.Clear();
			// Rulers are rebuilt from their positions, so the copy shares no ruler objects with
			// the source.
			_rullers.AddRange(src._rullers.ConvertAll(r => new PrintRuller(r.Position)));
			base.Assign(source);
		}

		internal void SetDocument(Document doc)
		{
			this._document = doc;
		}

		public override void Accept(GlyphVisitor visitor)
		{
			visitor.VisitPage (this);
		}

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public override string ToString()
		{
			return Name;
		}

		public override void Update()
		{
			// For example, children 20 and 30 high are placed at Y 0 and 20, and the page becomes
			// 50 high. Bottom is read back after assignment, so any change the Bounds setter makes
			// to a child is respected.
			float bottom = 0;
			foreach(Glyph child in GetChilds())
			{
				RectangleF rect = child.Bounds;
				rect.X = 0;
				rect.Y = bottom;
				rect.Width = this._bounds.Width;
				child.Bounds = rect;
				bottom = child.Bounds.Bottom;
			}
			this._bounds = new RectangleF(0, 0, this._bounds.Width, bottom);
		}
	}
}
