/*
 * Walks a glyph tree by double dispatch: Visit calls the glyph's Accept, which calls the matching
 * typed method. Every typed method defaults to VisitGlyph, which visits the children in order.
 * Overrides call base to keep descending.
 */
namespace melteNor.HE2.Print
 {
	public abstract class GlyphVisitor
	{
		public virtual void VisitGlyph(Glyph glyph)
		{
			VisitChilds(glyph);
		}
		public virtual void VisitText(PrintTextBox text)
		{
			VisitGlyph(text);
		}
		public virtual void VisitHead(PrintHead head)
		{
			VisitGlyph(head);
		}
		public virtual void VisitCurves(PrintCurveList curves)
		{
			VisitGlyph(curves);
		}
		public virtual void VisitCurve(PrintCurve curve)
		{
			VisitGlyph(curve);
		}
		public virtual void VisitCurveScale(PrintCurveScale scale)
		{
			VisitGlyph(scale);
		}
		public virtual void VisitPage(PrintPage page)
		{
			VisitGlyph(page);
		}
		public virtual void Visit(Glyph glyph)
		{
			glyph.Accept(this);
		}
		protected virtual void VisitChilds(Glyph glyph)
		{
			foreach (Glyph subglyph in glyph.GetChilds())
			{
				Visit(subglyph);
			}
		}
	}
}
