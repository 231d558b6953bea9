// SKELETON (owner: page view helper) — replace with real classes, then delete this file.
using System; using System.Drawing; using System.Windows.Forms; using melteNor.HE2.Print;
namespace melteNor.HE2.UI {
 public class GlyphSurface : Control {
  public melteNor.HE2.PageEditMode Mode { get; set; } public PointF Origin { get; set; } public PrintPage Page { get; set; }
  public Glyph SelectedGlyph { get; set; } public float Zoom { get; set; } public PointF MousePos { get; set; }
  public RectangleF SurfaceBounds { get; set; } public RectangleF VisibleBounds { get; set; }
  public PointF Px2Mm(Point p) { throw new NotImplementedException(); } public void BeginPaint(Graphics g) {}
  public void OnSelectedChanged() {} public event EventHandler SelectedChanged; public event EventHandler ViewChanged;
 }
 public class RullerSourceBox : Control {}
 public class PrintGlyphForm : Form { public static bool Execute(Glyph g) { throw new NotImplementedException(); } }
}
namespace melteNor.UI { public class ListForm : Form { public System.Collections.ArrayList Items = new System.Collections.ArrayList(); public object SelectedItem { get; set; } } }
