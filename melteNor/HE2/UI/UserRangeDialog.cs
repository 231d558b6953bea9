using melteNor.HE2.Data;
using melteNor.UI;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Свойства интервала: начало и конец по глубине, название, цвет, фиксация. OK записывает поля
	/// в интервал, Отмена оставляет интервал как был.
	/// </summary>
	public class UserRangeDialog : UserObjectDialog
	{
		UserRange _range;

		internal TextBoxFloat tbMin;
		internal TextBoxFloat tbMax;

		public UserRangeDialog(UserRange r)
			: base("Интервал", "Начало", "Конец")
		{
			_range = r;
			tbMin = tbValues[0];
			tbMax = tbValues[1];
			tbMin.Value = r.Range.Min;
			tbMax.Value = r.Range.Max;
			tbName.Text = r.Name;
			cbColor.SelectedColor = r.Color;
			chFixed.Checked = r.Fixed;
		}

		protected override void Apply()
		{
			_range.Range = new Range(tbMin.Value, tbMax.Value);
			_range.Name = tbName.Text;
			_range.Color = cbColor.SelectedColor;
			_range.Fixed = chFixed.Checked;
		}
	}
}
