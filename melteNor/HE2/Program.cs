using System;
using System.Windows.Forms;

namespace melteNor.HE2
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Any exception thrown from the form's constructor or from the message loop is shown
			// in the exception dialog.
			try {
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new MainForm());
			}
			catch (Exception exe) {
				ExceptionDialog.Show(exe);
			}
		}
	}
}
