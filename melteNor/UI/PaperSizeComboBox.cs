using System.Drawing.Printing;
using System.Windows.Forms;

namespace melteNor.UI
{
	class PaperSizeComboBox : ComboBox
	{
		// selected printer
		private string _printer;

		/// <summary>
		/// constructor, initializes properties and color for drawing combobox
		/// </summary>
		public PaperSizeComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			DrawMode = DrawMode.OwnerDrawFixed;
			DrawItem += DoDrawItem;
		}

		/// <summary>
		/// selected printer
		/// </summary>
		public string SelectedPrinter
		{
			get { return _printer; }
			set
			{
				_printer = value;
				UpdateList();
			}
		}

		/// <summary>
		/// selected paper size
		/// </summary>
		public PaperSize SelectedPaperSize
		{
			get { return (PaperSize)SelectedItem; }
			set
			{
				int sel = -1;
				for (int i = 0; i < Items.Count; i++)
					if (value.PaperName == GetPaperSize(i).PaperName)
					{
						sel = i;
						break;
					}
				if (sel >= 0)
					SelectedIndex = sel;
			}
		}

		/// <summary>
		/// gets paper size by index
		/// </summary>
		public PaperSize GetPaperSize(int index)
		{
			return (PaperSize)Items[index];
		}

		// updates combobox list if the printer is changed
		private void UpdateList()
		{
			var ps = new PrinterSettings();
			ps.PrinterName = _printer;
			Items.Clear();
			if (!ps.IsValid)
				return;
			foreach (PaperSize it in ps.PaperSizes)
				Items.Add(it);
			SelectedPaperSize = ps.DefaultPageSettings.PaperSize;
		}

		// draws paper size with it's real color
		void DoDrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0 || e.Index >= Items.Count)
				return;
			e.DrawBackground();
			var text = GetPaperSize(e.Index).PaperName;
			using (var brush = new System.Drawing.SolidBrush(e.ForeColor))
				e.Graphics.DrawString(text, e.Font, brush, e.Bounds.Location);
		}
	}
}
