/*
 * Edits well parameter key-value pairs held in a ValueCollection: the ListView mirrors the
 * collection row for row, and selecting a row loads it into the key box and the value combo, whose
 * dropdown lists earlier values for that key. Every edit is written to the collection as it is
 * typed. Execute refills the list and shows the dialog; only on OK are the pairs added to
 * HEdit2.Options.DefaultValues, and Cancel does not undo edits already made to Values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace melteNor.HE2.Forms
{
	/// <summary>
	/// Параметры скважины: список пар "параметр - значение". Правки идут прямо в Values (действие
	/// даёт сюда копию). Значение выбирается из ранее введённых для этого параметра
	/// (HEdit2.Options.DefaultValues), и по OK введённые значения пополняют этот список.
	/// </summary>
	public class ValuesForm : Form
	{
		ValueCollection _values = new ValueCollection();
		/// <summary>
		/// Set while DoSelected_Changed loads the fields, so the TextChanged handlers do not write
		/// those loads back into the collection.
		/// </summary>
		bool _filling;

		internal ListView listValues;
		internal TextBox tbKey;
		internal ComboBox cbValue;
		internal Button btnAdd;
		internal Button btnRemove;
		internal Button btnOK;
		internal Button btnCancel;

		public ValuesForm()
		{
			InitializeComponent();
		}

		public ValueCollection Values
		{
			get { return _values; }
			set { _values = value; }
		}

		public bool Execute()
		{
			FillList(0);
			if (ShowDialog() != DialogResult.OK) return false;
			foreach (ValueItem item in _values)
				HEdit2.Options.DefaultValues.AddListItem(item.Key, item.Value);
			return true;
		}

		int SelectedIndex
		{
			// -1 when nothing is selected; MultiSelect is off, so there is at most one index.
			get { return listValues.SelectedIndices.Count > 0 ? listValues.SelectedIndices[0] : -1; }
		}

		void FillList(int selected)
		{
			listValues.BeginUpdate();
			listValues.Items.Clear();
			foreach (ValueItem item in _values)
				listValues.Items.Add(new ListViewItem(new string[] { item.Key, item.Value }));
			listValues.EndUpdate();
			// An out-of-range index, e.g. -1 after the last pair is removed, selects nothing; the
			// edit fields are refreshed either way.
			if (selected >= 0 && selected < listValues.Items.Count) listValues.Items[selected].Selected = true;
			DoSelected_Changed(this, EventArgs.Empty);
		}

		/// <summary>
		/// Поля правки показывают выбранную пару, а список значений - её историю.
		/// </summary>
		void DoSelected_Changed(object sender, EventArgs e)
		{
			int idx = SelectedIndex;
			_filling = true;
			tbKey.Enabled = cbValue.Enabled = btnRemove.Enabled = idx >= 0;
			cbValue.Items.Clear();
			if (idx >= 0)
			{
				tbKey.Text = _values.GetKey(idx);
				cbValue.Items.AddRange(HEdit2.Options.DefaultValues.GetList(_values.GetKey(idx)));
				cbValue.Text = _values.GetValue(idx);
			}
			else
			{
				tbKey.Text = "";
				cbValue.Text = "";
			}
			_filling = false;
		}

		void DoKey_Changed(object sender, EventArgs e)
		{
			int idx = SelectedIndex;
			if (_filling || idx < 0) return;
			// Имя, которое уже есть у другой пары, не принимается (ValueCollection.SetKey).
			_values.SetKey(idx, tbKey.Text);
			// The row is reread from the collection, not from tbKey, so it shows what SetKey
			// actually kept.
			listValues.Items[idx].Text = _values.GetKey(idx);
		}

		void DoValue_Changed(object sender, EventArgs e)
		{
			int idx = SelectedIndex;
			if (_filling || idx < 0) return;
			_values.SetValue(idx, cbValue.Text);
			listValues.Items[idx].SubItems[1].Text = cbValue.Text;
		}

		void DoAdd_Click(object sender, EventArgs e)
		{
			string key = "Параметр";
			// Takes the first name not already used, compared case-insensitively: Параметр, then
			// Параметр 2, Параметр 3 and so on.
			for (int n = 2; HasKey(key); n++) key = "Параметр " + n;
			_values.SetValue(key, "");
			FillList(_values.Count - 1);
			tbKey.Focus();
		}

		bool HasKey(string key)
		{
			foreach (ValueItem item in _values)
				if (string.Compare(item.Key, key, true) == 0) return true;
			return false;
		}

		void DoRemove_Click(object sender, EventArgs e)
		{
			int idx = SelectedIndex;
			if (idx < 0) return;
			_values.RemoveAt(idx);
			// Keeps the selection at the same position, or on the new last pair if the last one
			// was removed; an emptied list passes -1 and nothing is selected.
			FillList(Math.Min(idx, _values.Count - 1));
		}

		#region Designer

		void InitializeComponent()
		{
			listValues = new ListView();
			tbKey = new TextBox();
			cbValue = new ComboBox();
			btnAdd = new Button();
			btnRemove = new Button();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();

			listValues.View = View.Details;
			listValues.FullRowSelect = true;
			listValues.HideSelection = false;
			listValues.MultiSelect = false;
			listValues.Columns.Add("Параметр", 150);
			listValues.Columns.Add("Значение", 200);
			listValues.SetBounds(12, 12, 376, 200);
			listValues.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listValues.SelectedIndexChanged += new EventHandler(DoSelected_Changed);
			Controls.Add(listValues);

			AddRow("Параметр", tbKey, 222);
			AddRow("Значение", cbValue, 250);
			tbKey.TextChanged += new EventHandler(DoKey_Changed);
			cbValue.DropDownStyle = ComboBoxStyle.DropDown;
			cbValue.TextChanged += new EventHandler(DoValue_Changed);

			AddButton(btnAdd, "Добавить", 12);
			btnAdd.Click += new EventHandler(DoAdd_Click);
			AddButton(btnRemove, "Удалить", 97);
			btnRemove.Click += new EventHandler(DoRemove_Click);
			AddButton(btnOK, "OK", 228);
			btnOK.DialogResult = DialogResult.OK;
			AddButton(btnCancel, "Отмена", 313);
			btnCancel.DialogResult = DialogResult.Cancel;

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(400, 320);
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "ValuesForm";
			Text = "Параметры скважины";
			ResumeLayout(false);
		}

		void AddRow(string label, Control c, int y)
		{
			Label l = new Label();
			l.Text = label;
			l.SetBounds(12, y + 3, 85, 20);
			l.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			c.SetBounds(100, y, 288, 22);
			c.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(l);
			Controls.Add(c);
		}

		void AddButton(Button b, string text, int x)
		{
			b.Text = text;
			b.SetBounds(x, 284, 75, 25);
			// Buttons right of x 200 follow the right edge when the form resizes, the others stay
			// at the left.
			b.Anchor = x > 200 ? AnchorStyles.Bottom | AnchorStyles.Right : AnchorStyles.Bottom | AnchorStyles.Left;
			Controls.Add(b);
		}

		#endregion
	}
}
