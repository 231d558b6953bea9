using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.UI;

namespace melteNor.HE2.Forms
{
	/// <summary>
	/// Интервал глубин, на который растягивается картинка литологии: кровля и подошва. OK
	/// принимает интервал, если обе глубины читаются и не равны.
	/// </summary>
	public class LythImageForm : Form
	{
		internal TextBoxFloat tbTop;
		internal TextBoxFloat tbBottom;
		internal Button btnOK;
		internal Button btnCancel;

		public LythImageForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Концы отдаются по порядку, как бы их ни ввели.
		/// </summary>
		public Range Range
		{
			get { return new Range(Math.Min(tbTop.Value, tbBottom.Value), Math.Max(tbTop.Value, tbBottom.Value)); }
			set
			{
				tbTop.Value = value.Min;
				tbBottom.Value = value.Max;
			}
		}

		void DoOK_Click(object sender, EventArgs e)
		{
			// A zero-size range would divide by zero when the image is drawn.
			if (!tbTop.IsValid) { tbTop.Focus(); return; }
			if (!tbBottom.IsValid || Range.Size == 0) { tbBottom.Focus(); return; }
			DialogResult = DialogResult.OK;
		}

		#region Designer

		void InitializeComponent()
		{
			tbTop = new TextBoxFloat();
			tbBottom = new TextBoxFloat();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();

			AddRow("Кровля, м", tbTop, 12);
			AddRow("Подошва, м", tbBottom, 40);

			btnOK.Text = "OK";
			btnOK.SetBounds(100, 76, 75, 25);
			btnOK.Click += new EventHandler(DoOK_Click);
			btnCancel.Text = "Отмена";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(185, 76, 75, 25);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(272, 113);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "LythImageForm";
			Text = "Литология";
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
