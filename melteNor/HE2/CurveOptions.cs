/*
 * Holds per-curve display and print settings, stored as one XML file per curve name under the
 * curves folder. CurveOptionsList caches items by lowercased name and creates an item on the first
 * lookup. Each new item reads its file if that file exists, so stored values override the field
 * defaults. The same ReadWrite routine runs on a loaded document and on a freshly created "Curve"
 * document before saving, with each field's current value passed as its fallback. Save writes back
 * only the items that have been looked up so far.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing;
using melteNor.IO;

namespace melteNor.HE2 {
	public sealed class CurveOptionsItem {
		String _name;

		public string Method;
		public bool Loading;
		public String Dimension = "";
		/// <summary>
		/// Per-curve offset that CPM adds to the shared BaseCpm from the marks options.
		/// </summary>
		public double CPMZond;

		public Color Color = Color.Navy;
		public Color LoColor = Color.Red;
		public Color HiColor = Color.Blue;

		DashStyle _style;
		public Range ValueRange = new Range(-5.0, 100.0);

		public float PrintValuesPerCm = 10;
		public float PrintPosition;         /* mm */
		public float PrintMarkStep = 20;    /* mm */
		public float PrintScaleWidth = 100;    /* mm */
		public bool PrintNoZero = false;
		public int LogBase = 0;

		/// <summary>
		/// Method starts out equal to the name. Loading from the file can then replace it and any
		/// other field.
		/// </summary>
		internal CurveOptionsItem(String name) {
			_name = name;
			Method = _name;

			if (File.Exists(FileName))
				LoadFromXml(FileName);
		}

		public string Name {
			get { return _name; }
		}

		public DashStyle Style {
			get { return _style; }
			set { _style = value; }
		}

		public double CPM {
			get { return HEdit2.Options.Marks.BaseCpm + CPMZond; }
		}

		/// <summary>
		/// An empty name maps to the default curve file. Any other name is passed through
		/// Str.ReplaceInvalidFileChars with '_' and gets ".xml" appended inside the curves folder.
		/// </summary>
		private String FileName {
			get {
				if (Name == "")
					return HEdit2.Options.Path.DefaultCurve;

				String n = Str.ReplaceInvalidFileChars(Name, '_');
				return HEdit2.Options.Path.Curves + @"\" + n + ".xml";
			}
		}

		internal void Save() {
			SaveToXml(FileName);
		}
		public override string ToString() {
			return _name;
		}

		/// <summary>
		/// Any load error is swallowed, so fields keep their defaults or whatever was read before
		/// the error.
		/// </summary>
		private void LoadFromXml(string filename) {
			try {
				SimpleXml nav = SimpleXml.Load(filename);
				ReadWrite(nav);
			}
			catch (Exception) {
			}
		}

		/// <summary>
		/// Save errors are swallowed as well, so a failed write leaves no trace.
		/// </summary>
		private void SaveToXml(string filename) {
			try {
				SimpleXml nav = SimpleXml.Create(@"Curve");
				ReadWrite(nav);
				nav.Save(filename);
			}
			catch (Exception) {
			}
		}

		/// <summary>
		/// Every read passes the current value as the default, so a missing element leaves that
		/// field unchanged.
		/// </summary>
		private void ReadWrite(SimpleXml xml) {
			xml.VerifyName(@"Curve");
			this.Method = xml.InnerText("Method", Method);
			this.Dimension = xml.InnerText("Dimension", Dimension);
			this.CPMZond = xml.InnerDouble("CPMZond", CPMZond);
			this.Loading = xml.InnerBool("Loading", Loading);
			Color = xml.InnerColor("Color", Color);
			LoColor = xml.InnerColor("LoColor", LoColor);
			HiColor = xml.InnerColor("HiColor", HiColor);
			Style = xml.InnerDashStyle("Style", Style);
			LogBase = xml.InnerInt("LogBase", LogBase);

			SimpleXml c;
			// The range comes from the Min and Max attributes of a ValueRange child, not from
			// inner text.
			if (xml.LevelDown("ValueRange", out c)) {
				ValueRange.Min = c.AttributeDouble("Min", ValueRange.Min);
				ValueRange.Max = c.AttributeDouble("Max", ValueRange.Max);
			}

			// The print settings live in a nested Print element; the value-per-centimetre setting
			// is stored under the element name "ValuePerMm".
			if (xml.LevelDown("Print", out c)) {
				PrintValuesPerCm = c.InnerFloat("ValuePerMm", PrintValuesPerCm);
				PrintPosition = c.InnerFloat("Position", PrintPosition);
				PrintScaleWidth = c.InnerFloat("ScaleWidth", PrintScaleWidth);
				PrintMarkStep = c.InnerFloat("MarkStep", PrintMarkStep);
				PrintNoZero = c.InnerBool("NoZero", PrintNoZero);
			}
		}

	}

	/// <summary>
	/// Cache of option items, so every lookup of a name returns the same instance.
	/// </summary>
	public sealed class CurveOptionsList {
		Dictionary<string, CurveOptionsItem> _items = new Dictionary<string, CurveOptionsItem>();

		/// <summary>
		/// The lookup ignores case because names are lowercased, so "GR" and "gr" share one item,
		/// and that item's Name is lowercase. On a miss, the new item loads its own file and is
		/// added to the cache.
		/// </summary>
		public CurveOptionsItem this[string name] {
			get {
				String n = name.ToLower();
				CurveOptionsItem item;

				if (_items.TryGetValue(n, out item))
					return item;

				item = new CurveOptionsItem(n);
				_items.Add(n, item);
				return item;
			}
		}

		/// <summary>
		/// Yields one item for each file in the curves folder, using the file name without its
		/// extension. The folder is read lazily as the caller enumerates.
		/// </summary>
		public IEnumerable<CurveOptionsItem> GetAllItems() {
			foreach (string filename in Directory.GetFiles(HEdit2.Options.Path.Curves)) {
				string curve = System.IO.Path.GetFileNameWithoutExtension(filename);
				yield return this[curve];
			}
		}
		/// <summary>
		/// Returns distinct items in order of first appearance. Contains compares references, which
		/// works because the indexer returns the cached instance, so curve names that differ only
		/// in case collapse into one item.
		/// </summary>
		public IEnumerable<CurveOptionsItem> GetItems(HE2.Data.Curve[] curves) {
			List<CurveOptionsItem> items = new List<CurveOptionsItem>();
			CurveOptionsItem opt;
			foreach (HE2.Data.Curve crv in curves) {
				opt = this[crv.Name];
				if (!items.Contains(opt))
					items.Add(opt);
			}
			return items;
		}
		/// <summary>
		/// Only items that are already cached are written; curves never looked up keep their
		/// existing files.
		/// </summary>
		internal void Save() {
			foreach (CurveOptionsItem item in _items.Values)
				item.Save();
		}
	}
}
