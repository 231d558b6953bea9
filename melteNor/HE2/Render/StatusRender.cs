/*
 * Maps each CurveStatus to a display name and a 16x16 icon, a circle filled with the status colour
 * and outlined in dim grey, for use in lists. Icons are drawn on first request and cached in a
 * static dictionary, so later calls for a status return the same Image object.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using melteNor.HE2.Data;

namespace melteNor.HE2.Render
{
	/// <summary>
	/// Значки и названия статусов кривой для списков.
	/// </summary>
	public static class StatusRender
	{
		/// <summary>
		/// Holds one bitmap per status for the life of the process; the returned image is shared by
		/// all callers.
		/// </summary>
		static Dictionary<CurveStatus, Image> _icons = new Dictionary<CurveStatus, Image>();

		/// <summary>
		/// Значок 16x16: кружок цвета статуса. Значки рисуются один раз и хранятся.
		/// </summary>
		public static Image GetIcon(CurveStatus status)
		{
			Image icon;
			if (_icons.TryGetValue(status, out icon)) return icon;

			Bitmap bmp = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.FillEllipse(new SolidBrush(GetColor(status)), 2, 2, 12, 12);
				g.DrawEllipse(Pens.DimGray, 2, 2, 12, 12);
			}
			_icons.Add(status, bmp);
			return bmp;
		}

		/// <summary>
		/// Название статуса, как в меню выбора кривых главного окна.
		/// </summary>
		public static string GetName(CurveStatus status)
		{
			switch (status)
			{
				case CurveStatus.Print: return "Печать";
				case CurveStatus.Control: return "Контроль";
				case CurveStatus.Calibrate: return "Калибровка";
				case CurveStatus.Deleting: return "Удаление";
				case CurveStatus.Main: return "Основная";
				case CurveStatus.Error: return "Ошибочная";
				case CurveStatus.Edited: return "Редактируемая";
			}
			// Status values not listed above fall back to this name, and GetColor gives them a
			// white circle.
			return "Не определен";
		}

		static Color GetColor(CurveStatus status)
		{
			switch (status)
			{
				case CurveStatus.Print: return Color.Green;
				case CurveStatus.Control: return Color.Blue;
				case CurveStatus.Calibrate: return Color.Orange;
				case CurveStatus.Deleting: return Color.Red;
				case CurveStatus.Main: return Color.Navy;
				case CurveStatus.Error: return Color.DarkRed;
				case CurveStatus.Edited: return Color.Violet;
			}
			return Color.White;
		}
	}
}
