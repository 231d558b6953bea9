using System;
using melteNor.IO;
using melteNor.HE2.Data;
using System.Drawing.Drawing2D;

namespace melteNor.HE2
{
	/// <summary>
	/// Настройки печати
	/// </summary>
	public class PrintOptions
	{
		// Масштаб
		public int Scale = 200;
		// Толщина линии кривой
		public float CurveWidth = 0.3f;
		// Толщина границ
		public float BorderWidth = 0.3f;
		// Высота шкалы кривых
		public float CurveScaleHeight = 7;
		// Ширина страницы
		public float PageWidth = 200;
		// Отступ страницы
		public float PageMargin = 10;
		public string DefaultHeadTemplate { get { return Templates.defaulthead; } }
		// Текст верхнего колонтитула
		public string HeadTemplate = "";
		// Расстояние между линиями шага, м
		public float StepSize = 10;
		// Стиль линии шага
		public DashStyle StepLineStyle;
		// Толщина линии шага
		public float StepLineWidth = 0.2f;
		// Расстояние между точками на линии кривой, м
		public float CurveStepSize = 0;
		// Толщина точек на линии кривой
		public float CurveStepWidth = 0.2f;
		// Стиль точек на линии кривой
		public DashStyle CurveStepStyle = DashStyle.Dot;
		/// <summary>
		/// Values are boxed so the list can feed a Windows Forms combo box; Scale should be one of
		/// them.
		/// </summary>
		public Object[] Scales
		{
			get
			{
				return new Object[] { 50, 100, 200, 500};
			}
		}

		/// <summary>
		/// Считать/записать настройки печати из/в XML
		/// </summary>
		internal void ReadWrite(SimpleXml xml)
		{
			// Each key defaults to the current value, so a missing element keeps the existing
			// setting; the same call reads or writes.
			Scale = xml.InnerInt("Scale", Scale);
			CurveWidth = xml.InnerFloat("CurveWidth", CurveWidth);
			BorderWidth = xml.InnerFloat("BorderWidth", BorderWidth);
			PageWidth = xml.InnerFloat("PageWidth", PageWidth);
			PageMargin = xml.InnerFloat("PageMargin", PageMargin);
			CurveScaleHeight = xml.InnerFloat("CurveScaleHeight", CurveScaleHeight);
			HeadTemplate = xml.InnerText("HeadTemplate", HeadTemplate);
			StepSize = xml.InnerFloat("StepSize", StepSize);
			StepLineStyle = xml.InnerDashStyle("StepLineStyle", StepLineStyle);
			StepLineWidth = xml.InnerFloat("StepLineWidth", StepLineWidth);
			// A CurveStepSize of 0 is the default.
			CurveStepSize = xml.InnerFloat("CurveStepSize", CurveStepSize);
			CurveStepStyle = xml.InnerDashStyle("CurveStepStyle", CurveStepStyle);
			CurveStepWidth = xml.InnerFloat("CurveStepWidth", CurveStepWidth);
		}
	}
}
