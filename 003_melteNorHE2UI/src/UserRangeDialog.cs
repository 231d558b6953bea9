using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Data;
using melteNor.UI;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Свойства интервала: начало и конец по глубине, название, цвет, фиксация. OK записывает поля
	/// в интервал, Отмена оставляет интервал как был.
	/// </summary>
	public class UserRangeDialog : Form
	{
		UserRange _range;

		internal TextBoxFloat tbMin;
		internal TextBoxFloat tbMax;
		internal TextBox tbName;
		internal ColorComboBox cbColor;
		internal CheckBox chFixed;
		internal Button btnOK;
		internal Button btnCancel;

		public UserRangeDialog(UserRange r)
		{
			InitializeComponent();
			_range = r;
			tbMin.Value = r.Range.Min;
			tbMax.Value = r.Range.Max;
			tbName.Text = r.Name;
			cbColor.SelectedColor = r.Color;
			chFixed.Checked = r.Fixed;
		}

		void DoOK_Click(object sender, EventArgs e)
		{
			// An unreadable depth keeps the dialog open; the box is already shown pink.
			if (!tbMin.IsValid) { tbMin.Focus(); return; }
			if (!tbMax.IsValid) { tbMax.Focus(); return; }
			// The ends are stored in order, as the range mover keeps them.
			_range.Range = new Range(Math.Min(tbMin.Value, tbMax.Value), Math.Max(tbMin.Value, tbMax.Value));
			_range.Name = tbName.Text;
			_range.Color = cbColor.SelectedColor;
			_range.Fixed = chFixed.Checked;
			DialogResult = DialogResult.OK;
		}

		#region Designer

		void InitializeComponent()
		{
			tbMin = new TextBoxFloat();
			tbMax = new TextBoxFloat();
			tbName = new TextBox();
			cbColor = new ColorComboBox();
			chFixed = new CheckBox();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();

			AddRow("Начало", tbMin, 12);
			AddRow("Конец", tbMax, 40);
			AddRow("Название", tbName, 68);
			AddRow("Цвет", cbColor, 96);
			chFixed.Text = "Зафиксировать";
			chFixed.SetBounds(100, 124, 160, 24);
			Controls.Add(chFixed);

			btnOK.Text = "OK";
			btnOK.SetBounds(100, 158, 75, 25);
			btnOK.Click += new EventHandler(DoOK_Click);
			btnCancel.Text = "Отмена";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(185, 158, 75, 25);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(272, 195);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "UserRangeDialog";
			Text = "Интервал";
			ResumeLayout(false);
		}

		void AddRow(string label, Control c, int y)
		{
			Label l = new Label();
			l.Text = label;
			l.SetBounds(12, y + 3, 85, 20);
			c.SetBounds(100, y, 160, 22);
			Controls.Add(l);
			Controls.Add(c);
		}

		#endregion
	}
}
