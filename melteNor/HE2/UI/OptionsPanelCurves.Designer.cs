using System.Windows.Forms;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Summary description for OptionsPanelCurves.
	/// </summary>
	partial class OptionsPanelCurves
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListBox listCurves;
		/// <summary>
		/// Edits whichever CurveOptionsItem is selected in listCurves.
		/// </summary>
		private CurveOptionsControl curveControl;
		private System.Windows.Forms.CheckBox bShowAll;
	}
}
