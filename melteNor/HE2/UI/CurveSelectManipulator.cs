namespace melteNor.HE2.UI
{
	/// <summary>
	/// Инструмент 'Выделения': выделение интервала глубин, перемещение меток, границ интервалов
	/// и заливки — всё это делает базовый манипулятор (Selector.CreateDefault).
	/// </summary>
	class CurveSelectManipulator : CurveManipulatorBase
	{
		public CurveSelectManipulator(CurveViewSurface surface)
			: base(surface)
		{
		}
	}
}
