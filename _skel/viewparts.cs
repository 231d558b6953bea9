// SKELETON (owner: view parts helper) — replace with real classes, then delete this file.
using System; using System.Drawing; using System.Windows.Forms; using melteNor.HE2.Data; using melteNor.UI;
namespace melteNor.HE2.UI {
 public class ValueBarArray : UserControl { public string[] Bars { get; set; } public event EventHandler RangeChanged; public event ScaleBar.ClickHandler BarDoubleClick; }
 public class CurveListBox : ListBox { public Curve[] Curves { get; set; } public Curve[] SelectedCurves { get; set; } public bool DrawRange { get; set; } public bool DrawStatusIcon { get; set; } }
 internal class InfoTable { public const int Margin = 2; public InfoTable(Graphics g, Font f) {} public InfoRow AddRow(Color c) { throw new NotImplementedException(); } public float Width { get { return 0; } } public float Height { get { return 0; } } public void Draw(float x, float y, Color c) {} }
 internal class InfoRow { public void AddCol(string s) {} public void AddCol(float f) {} }
 internal class ColorRanges { public ColorRanges(Range r, Color c) {} public void Add(Range r, Color c) {} public ColorRange[] GetRanges() { throw new NotImplementedException(); } }
 internal class ColorRange { public Range Range; public Color Color; }
 internal class CurveUserMarkMover : UserMarkMover { CurveUserMarkMover(UserMark m) : base(m) {} public static Selector Select(CurveViewSurface s, Point p, Curve c) { return null; } }
 internal class UserRangeMenu : Selector { public UserRangeMenu(UserRange r) {} }
 public class UserMarkDialog : Form { public UserMarkDialog(UserMark m) {} }
 public class UserRangeDialog : Form { public UserRangeDialog(UserRange r) {} }
}
namespace melteNor.HE2.Render { public static class StatusRender { public static Image GetIcon(CurveStatus s) { return null; } public static string GetName(CurveStatus s) { return s.ToString(); } } }
