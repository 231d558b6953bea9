using System.Drawing;
using System.Drawing.Drawing2D;

namespace melteNor.HE2.Print
{
	/// <summary>
	/// Шрифт с именем глифа
	/// </summary>
	public interface IGlyphFont
	{
		/// <summary>
		/// Шрифт
		/// </summary>
		Font Font { get; set; }
	}

	/// <summary>
	/// Устройство, на котором выполняется растеризация
	/// </summary>
	public interface IRenderDevice
	{
		/// <summary>
		/// Изменяет трансформацию
		/// </summary>
		void Translate(float x, float y);
		/// <summary>
		/// Рисует текст
		/// </summary>
		void DrawString(string text, Font font, Color color, RectangleF rect, StringFormat format);
		/// <summary>
		/// Рисует текст
		/// </summary>
		void DrawString(string text, Font font, Color color, float x, float y, StringFormat format);
		/// <summary>
		/// Рисует прямоугольник
		/// </summary>
		void DrawRectangle(Pen pen, RectangleF rect);
		/// <summary>
		/// Рисует линию
		/// </summary>
		void DrawLine(Pen pen, float x1, float y1, float x2, float y2);
		/// <summary>
		/// Рисует кривую
		/// </summary>
		void DrawCurve(Pen pen, PointF[] points);
		/// <summary>
		/// Заполняет многоугольник
		/// </summary>
		void FillPolygon(Color color, PointF[] points);
		/// <summary>
		/// Получает границы
		/// </summary>
		/// <returns></returns>
		RectangleF GetBounds();
	}
}
