/*
 * Opens the settings dialog with eight option panels, routes its help button to the "options" help
 * topic, and refreshes the selected curves' data once the dialog closes.
 */
using System;
using System.Windows.Forms;
using melteNor.HE2.UI;
using melteNor.UI;
using System.ComponentModel;

namespace melteNor.HE2.Action
{
	internal sealed class Action_Options : ActionBase
	{
		public Action_Options()
			: base( "Options", "Настройка", null, false ) 
		{		
		}

		public override bool Enabled
		{
			get {return true;}
		}
		/// <summary>
		/// Curve data is refreshed after the dialog closes whatever its result, and true is always
		/// returned.
		/// </summary>
		protected override bool DoExecute()
		{
			OptionsForm diag = new OptionsForm();
			
			diag.AddPanel( new OptionsPanelShell() );
			diag.AddPanel( new OptionsPanelCurves() );
			diag.AddPanel( new OptionsPanelMarks() );
			diag.AddPanel( new OptionsPanelValues() );
			diag.AddPanel( new OptionsPanelPrint() );
			diag.AddPanel( new OptionsPanelRMS() );
			diag.AddPanel( new OptionsPanelStat() );
			diag.AddPanel( new OptionsPanelView() );

			diag.HelpButtonClicked += new CancelEventHandler( DoHelp_Click );

			diag.ShowDialog();
			HEdit2.Selected.UpdateCurvesData();

			return true;
		}

		private void DoHelp_Click( object sender, CancelEventArgs e )
		{
			HEdit2.Help( "options" );
		}
	}
}
