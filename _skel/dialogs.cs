// SKELETON (owner: dialogs helper) — replace with real classes, then delete this file.
using System; using System.Windows.Forms; using melteNor.HE2.Data;
namespace melteNor.HE2.Forms {
 public class CalcForm : Form { public Curve[] SourceCurves { get; set; } public Range Range { get; set; } public event EventHandler ValueChanged; public void Calc(Curve[] c) {} }
 public class InterpolateForm : Form { public Curve[] Curves { get; set; } public Range Range { get; set; } public event EventHandler ValueChanged; public void Interpolate(Curve[] c) {} }
 public class LythImageForm : Form { public Range Range { get; set; } }
 public class ValuesForm : Form { public ValueCollection Values { get; set; } public bool Execute() { throw new NotImplementedException(); } }
}
namespace melteNor.HE2 { public class PropertiesForm : Form { public bool ShowDialog(Curve[] c) { throw new NotImplementedException(); } } }
namespace melteNor.HE2.UI { public class ConvertCurvesForm : Form { public Curve[] SourceCurves { get; set; } public Range Range { get; set; } public double Step { get; set; } public bool Smooth { get; set; } public Curve[] ConvertedCurves { get; set; } public bool Execute() { throw new NotImplementedException(); } } }
