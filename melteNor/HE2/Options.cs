using System;

using melteNor.IO;


namespace melteNor.HE2 {
	/// <summary>
	/// Параметры пути для размещения прочих параметров.
	/// </summary>
	public class Opt : IDisposable {
		/// <summary>
		/// Параметры пути.
		/// </summary>
		public PathOptions Path = new PathOptions();
		/// <summary>
		/// Параметры кривых.
		/// </summary>
		public readonly CurveOptionsList Curves = new CurveOptionsList();
		/// <summary>
		/// Параметры отображения отметок глубин.
		/// </summary>
		public readonly MarkOptions Marks = new MarkOptions();
		/// <summary>
		/// Параметры экспорта файлов.
		/// </summary>
		public readonly ExportOptions Export = new ExportOptions();
		/// <summary>
		/// Параметры печати.
		/// </summary>
		public readonly PrintOptions Print = new PrintOptions();
		/// <summary>
		/// Значения умолчаний для инструментов измерений расчетов.
		/// </summary>
		public readonly ValueOptions DefaultValues = new ValueOptions();
		/// <summary>
		/// Параметры погрешностей.
		/// </summary>
		public readonly RMSOptions RMS = new RMSOptions();
		/// <summary>
		/// Параметры вида.
		/// </summary>
		public readonly ViewOptions View = new ViewOptions();
		/// <summary>
		/// Список последних открытых файлов
		/// </summary>
		public readonly RecentFiles RecentFiles = new RecentFiles();

		/// <summary>
		/// Settings load on construction. If the options file is missing, every field keeps its
		/// built-in default.
		/// </summary>
		public Opt() {
			Load();
		}

		/// <summary>
		/// The finalizer saves the settings when Dispose was not called; Dispose suppresses it, so
		/// the settings are written once.
		/// </summary>
		~Opt() {
			Dispose();
		}

		public void Dispose() {
			Save();
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Загружает параметры из XML-файла
		/// </summary>
		private void Load() {
			if (System.IO.File.Exists(Path.Options)) ReadWrite(SimpleXml.Load(Path.Options));
			// загружаем значения умолчаний, если их нет
			if (DefaultValues.Count == 0) {
				DefaultValues.ReadWrite(SimpleXml.LoadXml(Templates.defaultvalues));
			}
		}

		/// <summary>
		/// Сохраняет параметры в XML-файла
		/// </summary>
		private void Save() {
			// Curve options are saved to their own storage before the main XML is written.
			Curves.Save();
			SimpleXml xml = SimpleXml.Create("Options");
			ReadWrite(xml);
			xml.Save(Path.Options);
		}

		/// <summary>
		/// One method reads and writes; which one depends on the SimpleXml instance. Sections
		/// missing when loading are skipped, and RMS settings use the tag "Error".
		/// </summary>
		private void ReadWrite(SimpleXml xml) {
			SimpleXml item;
			if (xml.LevelDown("Marks", out item)) Marks.ReadWrite(item);
			if (xml.LevelDown("Export", out item)) Export.ReadWrite(item);
			if (xml.LevelDown("Print", out item)) Print.ReadWrite(item);
			if (xml.LevelDown("DefaultValues", out item)) DefaultValues.ReadWrite(item);
			if (xml.LevelDown("Error", out item)) RMS.ReadWrite(item);
			if (xml.LevelDown("Path", out item)) Path.ReadWrite(item);
			if (xml.LevelDown("View", out item)) View.ReadWrite(item);
			if (xml.LevelDown("RecentFiles", out item)) RecentFiles.ReadWrite(item);
		}
	}

	public class ExportOptions {
		/// <summary>
		/// Шаг экспортируемой кривой.
		/// </summary>
		public double DepthStep = 0.05;
		/// <summary>
		/// Следует ли сглаживать кривую перед экспортом.
		/// </summary>
		public bool Smooth = true;
		/// <summary>
		/// Количество знаков после запятой при кодировании кривой в текст.
		/// </summary>
		public int Precision = 3;



		internal void ReadWrite(SimpleXml xml) {
			DepthStep = xml.InnerDouble("DepthStep", DepthStep);
			Smooth = xml.InnerBool("Smooth", Smooth);
			Precision= xml.InnerInt("Precision", Precision);
		}
	}
}
