// SKELETON (owner: start helper) — replace with real classes, then delete this file.
using System; using System.Windows.Forms;
namespace melteNor.HE2.Forms { public class AboutForm : Form { public static bool IsLicenced { get { return false; } } public static void ShowAboutDialog() {} } }
namespace melteNor.HE2 { public class PanelStart : UserControl {} }
