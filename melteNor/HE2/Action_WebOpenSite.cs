/*
 * Opens the developer site in the system shell; the static OpenSite overloads can also be called
 * without an action instance.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace melteNor.HE2
{
	/// <summary>
	/// Перейти на сайт разработчика
	/// </summary>
	public class Action_WebOpenSite : ActionBase
	{
		public Action_WebOpenSite()
			: base( "Web.OpenSite", "Перейти на сайт", null )
		{ }

		public override bool Enabled
		{
			get { return true; }
		}

		protected override bool DoExecute()
		{
			OpenSite();
			return true;
		}

		public static void OpenSite()
		{
			OpenSite( HEdit2.URLzgsoft );
		}

		public static void OpenSite( string url )
		{
			melteNor.Utils.Shell.Open( url );
		}
	}
}
