// SKELETON (owner: lead) — replace with real classes, then delete this file.
using System; using System.Drawing; using System.Windows.Forms;
namespace melteNor.UI { public class RadioForm : Form { public RadioForm(string c, string p) {} public void setItems(string[] s) {} public bool Execute() { return false; } public int Selected { get { return 0; } } } }
namespace melteNor.HE2.Action { public class Panel_Icons { internal static Bitmap Panel_Edit, Panel_Print, Panel_Error; } }
