/*
 * UserObjectDialog builds one TextBoxFloat for each value label, then the name, colour and Fixed
 * controls, and calls the subclass's Apply only when every number can be read. UserMarkDialog
 * passes a single label, loads the mark's fields into the controls and writes them back in Apply.
 * Cancel closes the dialog without calling Apply.
 */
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
	public class UserMarkDialog : UserObjectDialog
	{
		UserMark _mark;

		internal TextBoxFloat tbValue;

		public UserMarkDialog(UserMark m)
			: base("Метка", "Значение")
		{
			_mark = m;
			// The base constructor has already created tbValues with one box for the single label
			// "Значение".
			tbValue = tbValues[0];
			tbValue.Value = m.Value;
			tbName.Text = m.Name;
			cbColor.SelectedColor = m.Color;
			chFixed.Checked = m.Fixed;
		}

		protected override void Apply()
		{
			_mark.Value = tbValue.Value;
			_mark.Name = tbName.Text;
			_mark.Color = cbColor.SelectedColor;
			_mark.Fixed = chFixed.Checked;
		}
	}

	/// <summary>
	/// Общее у диалогов метки и интервала: поля чисел, название, цвет, фиксация, OK и Отмена.
	/// </summary>
	public abstract class UserObjectDialog : Form
	{
		internal TextBoxFloat[] tbValues;
		internal TextBox tbName;
		internal ColorComboBox cbColor;
		internal CheckBox chFixed;
		internal Button btnOK;
		internal Button btnCancel;

		protected UserObjectDialog(string title, params string[] valueLabels)
		{
			InitializeComponent(title, valueLabels);
		}

		/// <summary>
		/// Записывает поля в объект.
		/// </summary>
		protected abstract void Apply();

		void DoOK_Click(object sender, EventArgs e)
		{
			// An unreadable number keeps the dialog open; the box is already shown pink.
			foreach (TextBoxFloat tb in tbValues)
				if (!tb.IsValid) { tb.Focus(); return; }
			Apply();
			// btnOK has no DialogResult of its own. Setting it here closes the modal form, which
			// is why an invalid number can keep the dialog open.
			DialogResult = DialogResult.OK;
		}

		#region Designer

		/// <summary>
		/// Rows are 28 pixels apart. With one value label, y is 40 after the loop: name at 40,
		/// colour at 68, Fixed at 96, buttons at 130, and a client height of 167.
		/// </summary>
		void InitializeComponent(string title, string[] valueLabels)
		{
			tbValues = new TextBoxFloat[valueLabels.Length];
			tbName = new TextBox();
			cbColor = new ColorComboBox();
			chFixed = new CheckBox();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();

			int y = 12;
			for (int i = 0; i < valueLabels.Length; i++, y += 28)
				AddRow(valueLabels[i], tbValues[i] = new TextBoxFloat(), y);
			AddRow("Название", tbName, y);
			AddRow("Цвет", cbColor, y + 28);
			chFixed.Text = "Зафиксировать";
			chFixed.SetBounds(100, y + 56, 160, 24);
			Controls.Add(chFixed);

			btnOK.Text = "OK";
			btnOK.SetBounds(100, y + 90, 75, 25);
			btnOK.Click += new EventHandler(DoOK_Click);
			btnCancel.Text = "Отмена";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(185, y + 90, 75, 25);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(272, y + 127);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = GetType().Name;
			Text = title;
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
