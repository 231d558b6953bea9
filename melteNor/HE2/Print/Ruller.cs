/*
 * A guide point on a page that can be wrapped in a clipboard data object under the registered
 * "melteNor.Ruller" format. PrintRullerList is a plain list of these.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace melteNor.HE2.Print {
	[Serializable]
	public class PrintRuller {
		private PointF _position = new PointF(0, 0);

		public PrintRuller() { }

		public PrintRuller(PointF pos) {
			_position = pos;
		}

		public PointF Position {
			get { return _position; }
			set { _position = value; }
		}

		public IDataObject GetData() {
			return new DataObject(PrintRuller.Format.Name, this);
		}

		public static DataFormats.Format Format = DataFormats.GetFormat("melteNor.Ruller");
	}

	public class PrintRullerList : List<PrintRuller> {

	}
}
