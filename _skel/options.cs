// SKELETON (owner: options helper) — replace with real classes, then delete this file.
using System; using System.Drawing; using System.Windows.Forms; using melteNor.UI;
namespace melteNor.UI { public class OptionsForm : Form { public void AddPanel(IOptionsPanel p) {} } }
namespace melteNor.HE2.UI {
 public class CurveOptionsControl : UserControl { public CurveOptionsItem SelectedCurve { get; set; } public void ApplyControl() {} }
 public class OptionsPanelShell : UserControl, IOptionsPanel { public Image GetIcon() { return null; } public void Apply() {} }
 public class OptionsPanelMarks : UserControl, IOptionsPanel { public Image GetIcon() { return null; } public void Apply() {} }
 public class OptionsPanelValues : UserControl, IOptionsPanel { public Image GetIcon() { return null; } public void Apply() {} }
 public class OptionsPanelPrint : UserControl, IOptionsPanel { public Image GetIcon() { return null; } public void Apply() {} }
 public class OptionsPanelRMS : UserControl, IOptionsPanel { public Image GetIcon() { return null; } public void Apply() {} }
 public class OptionsPanelStat : UserControl, IOptionsPanel { public Image GetIcon() { return null; } public void Apply() {} }
}
