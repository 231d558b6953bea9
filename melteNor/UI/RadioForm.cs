/*
 * Modal dialog that offers a caption, a prompt and a column of radio buttons built by setItems.
 * Execute shows the dialog, and Selected gives the index of the checked button afterwards. Because
 * all the buttons share one panel, checking one unchecks the others.
 */
using System.Drawing;
using System.Windows.Forms;

namespace melteNor.UI
{
	/// <summary>
	/// Диалог выбора одного из нескольких вариантов (переключатели)
	/// </summary>
	public class RadioForm : Form
	{
		Label lblPrompt = new Label();
		FlowLayoutPanel panel = new FlowLayoutPanel();
		/// <summary>
		/// Starting with an empty array lets Selected return -1 before setItems is ever called.
		/// </summary>
		RadioButton[] _items = new RadioButton[0];

		public RadioForm(string caption, string prompt)
		{
			Text = caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			ClientSize = new Size(320, 180);

			lblPrompt.Text = prompt;
			lblPrompt.Dock = DockStyle.Top;
			panel.Dock = DockStyle.Fill;
			panel.FlowDirection = FlowDirection.TopDown;

			Button btnOK = new Button();
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(150, 145);
			Button btnCancel = new Button();
			btnCancel.Text = "Отмена";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(235, 145);
			AcceptButton = btnOK;
			CancelButton = btnCancel;

			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			// lblPrompt is added last, so it docks first and takes the top strip, and the Fill
			// panel gets the rest. The buttons were added first, so they stay above the panel in
			// z-order.
			Controls.Add(panel);
			Controls.Add(lblPrompt);
		}

		/// <summary>
		/// Варианты выбора; выбран первый
		/// </summary>
		public void setItems(string[] items)
		{
			// Calling this again replaces the previous choices instead of appending to them.
			panel.Controls.Clear();
			_items = new RadioButton[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				_items[i] = new RadioButton();
				_items[i].Text = items[i];
				_items[i].AutoSize = true;
				panel.Controls.Add(_items[i]);
			}
			// An empty array leaves nothing checked, so Selected then returns -1.
			if (items.Length > 0) _items[0].Checked = true;
		}

		/// <summary>
		/// Индекс выбранного варианта, -1 если ничего не выбрано
		/// </summary>
		public int Selected
		{
			get
			{
				for (int i = 0; i < _items.Length; i++)
					if (_items[i].Checked) return i;
				return -1;
			}
		}

		/// <summary>
		/// Returns false for Cancel, Esc, or the window being closed.
		/// </summary>
		public bool Execute()
		{
			return ShowDialog() == DialogResult.OK;
		}
	}
}
