using System;
using System.Diagnostics;

namespace melteNor.Utils
{
	/// <summary>
	/// Открывает адрес или файл программой, которую назначила система.
	/// Mono 6.8 на Linux находит xdg-open, но не запускает его (Process.Start(url) бросает
	/// Win32Exception), поэтому вне Windows xdg-open запускается напрямую.
	/// </summary>
	public static class Shell
	{
		public static void Open( string target )
		{
			if ( Environment.OSVersion.Platform == PlatformID.Unix )
				Process.Start( new ProcessStartInfo( "xdg-open", "\"" + target + "\"" ) { UseShellExecute = false } );
			else
				Process.Start( target );
		}
	}
}
