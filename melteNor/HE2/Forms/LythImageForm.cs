using melteNor.HE2.UI;

namespace melteNor.HE2.Forms
{
	/// <summary>
	/// Интервал глубин, на который растягивается картинка литологии: кровля и подошва.
	/// </summary>
	public class LythImageForm : RangeForm
	{
		public LythImageForm()
			: base("Литология", "Кровля, м", "Подошва, м")
		{
		}
	}
}
