using melteNor.HE2.Data;
using melteNor.HE2.Print;
using melteNor.IO;
using melteNor.HE2.Render;
using melteNor.Core;

namespace melteNor.HE2.Lyth
{
	/// <summary>
	/// Событие колонки
	/// </summary>
	public delegate void LythEventHandler(LythCol col);
}
