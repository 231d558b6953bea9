using melteNor.IO;
using melteNor.HE2.Rti;
using melteNor.HE2.Print;
using melteNor.HE2.Render;
using melteNor.HE2.Data;

namespace melteNor.HE2.Data
{
	/// <summary>
	/// Статус кривой
	/// </summary>
	public enum CurveStatus
	{
		Undefined,    // Не определен
		Print,       // распечатка
		Control,      // контроль
		Calibrate,    // калибровка
		/// <summary>
		/// Marks a curve being removed so handlers can skip it.
		/// </summary>
		Deleting      // в процессе удаления
	}
	/// <summary>
	/// Событие кривой
	/// </summary>
	public delegate void CurveEventHandler(Curve crv);
}
