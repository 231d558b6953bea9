// SKELETON (owner: curve view helper) — replace with real classes in 003_melteNorHE2UI, then delete this file.
using System; using System.Drawing; using System.Windows.Forms; using melteNor.HE2.Data;
namespace melteNor.HE2.UI {
 public class ViewSurface : UserControl {
  public Range VisibleDepth { get; set; } public Range FullDepth { get; set; }
  public UserMarks Marks { get; set; } public UserRanges Ranges { get; set; }
  public event EventHandler VisibleDepthChanged;
  public double Y2Depth(int y) { throw new NotImplementedException(); }
  public int Depth2Y(double d) { throw new NotImplementedException(); }
  public double DepthDensity { get { throw new NotImplementedException(); } }
  public bool DepthCatch(double a, double b) { throw new NotImplementedException(); }
 }
 public class CurveViewSurface : ViewSurface {
  public Curve[] Curves { get; set; } public bool Extended { get; set; } public CurveViewMode Mode { get; set; }
  public ContextMenuStrip DefaultMenu { get; set; } public ContextMenuStrip DefaultSelectedMenu { get; set; }
  public event EventHandler SelectedDepthChanged;
  public float X2Value(int x, Range r) { throw new NotImplementedException(); }
  public int Value2X(float v, Range r) { throw new NotImplementedException(); }
  public bool ValueCatch(Curve c, float a, float b) { throw new NotImplementedException(); }
  public bool CurveCatch(Curve c, double d, float v) { throw new NotImplementedException(); }
 }
}
