using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Data;
using melteNor.UI;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Свойства метки: значение, название, цвет, фиксация. OK записывает поля в метку, Отмена
	/// оставляет метку как была.
	/// </summary>
	public class UserMarkDialog : Form
	{
		UserMark _mark;

		internal TextBoxFloat tbValue;
		internal TextBox tbName;
		internal ColorComboBox cbColor;
		internal CheckBox chFixed;
		internal Button btnOK;
		internal Button btnCancel;

		public UserMarkDialog(UserMark m)
		{
			InitializeComponent();
			_mark = m;
			tbValue.Value = m.Value;
			tbName.Text = m.Name;
			cbColor.SelectedColor = m.Color;
			chFixed.Checked = m.Fixed;
		}

		void DoOK_Click(object sender, EventArgs e)
		{
			// An unreadable value keeps the dialog open; the box is already shown pink.
			if (!tbValue.IsValid) { tbValue.Focus(); return; }
			_mark.Value = tbValue.Value;
			_mark.Name = tbName.Text;
			_mark.Color = cbColor.SelectedColor;
			_mark.Fixed = chFixed.Checked;
			DialogResult = DialogResult.OK;
		}

		#region Designer

		void InitializeComponent()
		{
			tbValue = new TextBoxFloat();
			tbName = new TextBox();
			cbColor = new ColorComboBox();
			chFixed = new CheckBox();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();

			AddRow("Значение", tbValue, 12);
			AddRow("Название", tbName, 40);
			AddRow("Цвет", cbColor, 68);
			chFixed.Text = "Зафиксировать";
			chFixed.SetBounds(100, 96, 160, 24);
			Controls.Add(chFixed);

			btnOK.Text = "OK";
			btnOK.SetBounds(100, 130, 75, 25);
			btnOK.Click += new EventHandler(DoOK_Click);
			btnCancel.Text = "Отмена";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(185, 130, 75, 25);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(272, 167);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "UserMarkDialog";
			Text = "Метка";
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
