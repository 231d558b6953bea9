/*
 * Opens the vendor's update-check page in the system shell, with HEdit2.VersionInt appended as the
 * version query value.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace melteNor.HE2
{
	/// <summary>
	/// Проверить обновление на сайте разработчика
	/// </summary>
	public class Action_WebDownload : ActionBase
	{
		public Action_WebDownload()
			: base( "Web.Download", "Проверить обновление", null )
		{ }

		public override bool Enabled
		{
			get { return true; }
		}

		protected override bool DoExecute()
		{
			string url = "http://vendor.example/update.php?app=he2&ver=" + HEdit2.VersionInt;
			melteNor.Utils.Shell.Open( url );
			return true;
		}
	}
}
