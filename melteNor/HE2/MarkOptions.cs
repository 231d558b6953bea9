using melteNor.IO;

namespace melteNor.HE2 {
	/// <summary>
	/// Параметры отметок глубин.
	/// </summary>
	public class MarkOptions {
		// --- Параметры рисования отметок -----

		/// <summary>
		/// Базовое значение шага отметок в единицах измерения СПМ (м, cm, mm...)
		/// </summary>
		public double BaseCpm = 10;
		/// <summary>
		/// Шаг отметок в единицах измерения СПМ (м, cm, mm...)
		/// </summary>
		public double Step = 10;
		/// <summary>
		/// Величина погрешности от номинала, при которой будет выдано предупреждение о
		/// нестандартном шаге отметок.
		/// </summary>
		public double StepError = 5;

		// --- Параметры проявлений -----

		/// <summary>
		/// Величина, откладываемая во времени, на которую необходимо подвинуть отметки, чтобы
		/// добиться их совпадения с сигналами проявлений.
		/// </summary>
		public double Ex = 0.5;

		// --- Параметры импорта отметок -----
		
		/// <summary>
		/// Название кривой для импорта умножителей.
		/// </summary>
		public string ImportCurve = "MM";
		/// <summary>
		/// Значение кривой для импорта умножителей.
		/// </summary>
		public float ImportValue = 1;
		/// <summary>
		/// Только отметки при импорте.
		/// </summary>
		public bool ImportMarks = true;

		/// <summary>
		/// Задержка отметок в миллиметрах. При получении отметок измерений производим
		/// увеличение измеряемой глубины на эту величину.
		/// </summary>
		public double Ly = double.NaN;

		/// <summary>
		/// Not part of the earlier fields; read from the XML tag "AutoCorrectCPM", which has a
		/// different case.
		/// </summary>
		public bool AutocorrectCPM = false;

		internal void ReadWrite(SimpleXml xml) {
			xml.VerifyName("Marks");
			Step = xml.InnerDouble("Step", Step);
			StepError = xml.InnerDouble("StepError", StepError);
			Ex = xml.InnerDouble("Ex", Ex);
			BaseCpm = xml.InnerDouble("BaseCpm", BaseCpm);
			ImportCurve = xml.InnerText("ImportCurve", ImportCurve);
			ImportValue = xml.InnerFloat("ImportValue", ImportValue);
			ImportMarks = xml.InnerBool("ImportMarks", ImportMarks);
			AutocorrectCPM = xml.InnerBool("AutoCorrectCPM", AutocorrectCPM);
			Ly = xml.InnerDouble("Ly", Ly);
		}
	}
}
