/*
 * Shows an exception to the user: a UserException gets only a plain message box with its message,
 * while any other exception opens a modal form whose read-only rich text box lists the message,
 * the ApplicationInfo text if set, the executable path, source and stack trace, each in its own
 * font size and color.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace melteNor
{
	public class ExceptionDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared by every dialog; when left empty its line is skipped.
		/// </summary>
		public static string ApplicationInfo = "";
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RichTextBox textOut;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnCopy;

		public ExceptionDialog()
		{
			InitializeComponent();
		}

		public static void Show(Exception ex)
		{
			if (ex is UserException)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
				return;
			}
			// ShowDialog does not dispose a modal form, so the using block does.
			using (ExceptionDialog dlg = new ExceptionDialog())
			{
				dlg.SetInfo(ex);
				dlg.ShowDialog();
			}
		}

		public void SetInfo(Exception ex)
		{
			AddText(ex.Message, 14, Color.Black);
			AddText("Пожалуйста отправьте эту информацию по адресу bugs@mail.example, чтобы мы могли исправить эту ошибку", 12, Color.Black);
			AddText("---------------------", 14, Color.Black);
			if (ApplicationInfo != "")
				AddText(ApplicationInfo, 12, Color.Black);
			AddText("App: " + Application.ExecutablePath, 12, Color.Gray);
			AddText("Source: " + ex.Source, 12, Color.Gray);
			AddText("StackTrace: " + ex.StackTrace, 12, Color.Gray);
			// Collapses the selection at the start so the text opens scrolled to the top.
			textOut.SelectionStart = textOut.SelectionLength = 0;
		}

		void AddText(string text, int size, Color color)
		{
			// An empty selection at the end takes the font and color, so assigning SelectedText
			// appends one formatted line.
			textOut.SelectionStart = textOut.TextLength;
			textOut.SelectionFont = new Font("Arial", size);
			textOut.SelectionColor = color;
			textOut.SelectedText = text + "\r\n";
		}

		private void DoCopyClick(object sender, System.EventArgs e)
		{
			textOut.SelectAll();
			textOut.Copy();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionDialog));
			this.textOut = new System.Windows.Forms.RichTextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnCopy = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textOut
			// 
			this.textOut.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | (System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right)));
			this.textOut.Location = new System.Drawing.Point(16, 15);
			this.textOut.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.textOut.Name = "textOut";
			this.textOut.ReadOnly = true;
			this.textOut.Size = new System.Drawing.Size(687, 248);
			this.textOut.TabIndex = 0;
			this.textOut.Text = "";
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
			this.btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnClose.Location = new System.Drawing.Point(581, 271);
			this.btnClose.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(123, 31);
			this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Закрыть";
			this.btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnClose.UseVisualStyleBackColor = true;
			// 
			// btnCopy
			// 
			this.btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnCopy.Image = ((System.Drawing.Image)(resources.GetObject("btnCopy.Image")));
			this.btnCopy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCopy.Location = new System.Drawing.Point(16, 268);
			this.btnCopy.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(145, 34);
			this.btnCopy.TabIndex = 2;
			this.btnCopy.Text = "Копировать";
			this.btnCopy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnCopy.UseVisualStyleBackColor = true;
			this.btnCopy.Click += new System.EventHandler(this.DoCopyClick);
			// 
			// ExceptionDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(720, 313);
			this.Controls.Add(this.btnCopy);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.textOut);
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExceptionDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Ошибка";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
