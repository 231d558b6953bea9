/*
 * Drops from printed pages each curve glyph whose ID matches no curve in the given set. Each page
 * gets its own visitor. VisitCurve marks unmatched curves, and VisitCurves removes them once its
 * children have been walked.
 */
using System.Collections.Generic;
using melteNor.HE2.Print;
using melteNor.HE2.Data;

namespace melteNor.HE2
 {
    internal class Page_SyncCurves : GlyphVisitor
    {
			 public static void Execute(PageList pages, IEnumerable<Curve> curves)
			 {
					foreach (PrintPage page in pages)
					{
						 Execute(page, curves);
					}
			 }
			 public static void Execute(PrintPage page, IEnumerable<Curve> curves)
			 {
					Page_SyncCurves exec = new Page_SyncCurves(curves);
					exec.Visit(page);
			 }
			 IEnumerable<Curve> Curves;
			 List<PrintCurve> ToDelete = new List<PrintCurve>();
			 public Page_SyncCurves(IEnumerable<Curve> curves)
			 {
					Curves = curves;
			 }
			 public override void VisitCurves(PrintCurveList curves)
			 {
					// Removing only after the base walk keeps the child list unchanged while it is
					// being enumerated.
					base.VisitCurves(curves);

					foreach (var pc in ToDelete)
					{
						 curves.Remove(pc);
					}
			 }
			 public override void VisitCurve(PrintCurve curve)
			 {
					if (!IsValid(curve))
					{
						 ToDelete.Add(curve);
					}
					base.VisitCurve(curve);
			 }
			 /// <summary>
			 /// This is a linear scan by ID, so an empty set leaves no curve valid.
			 /// </summary>
			 bool IsValid(PrintCurve crv)
			 {
					foreach (var c in Curves)
					{
						 if (c.ID == crv.ID)
							  return true;
					}
					return false;
			 }
    }
}
