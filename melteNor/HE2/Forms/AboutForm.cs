/*
 * Shows a modal about box with the start picture, the version string and either the licence owner
 * and date or a not-registered note; ShowAboutDialog creates, shows and disposes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using melteNor.HE2.Action;

namespace melteNor.HE2.Forms
{
	/// <summary>
	/// О программе: версия, владелец и дата лицензии
	/// </summary>
	public class AboutForm : Form
	{
		private PictureBox picture;
		private Label labelVersion;
		private Label labelLicence;
		private Button btnClose;

		/// <summary>
		/// Лицензия установлена, если FileOptions.LoadParams прочитал её из файла лицензии
		/// </summary>
		public static bool IsLicenced
		{
			get { return HEdit2.Licence != ""; }
		}

		public static void ShowAboutDialog()
		{
			using (AboutForm frm = new AboutForm())
				frm.ShowDialog();
		}

		public AboutForm()
		{
			InitializeComponent();

			labelVersion.Text = "Hole Editor 2, версия " + HEdit2.VersionString;
			if (IsLicenced)
				labelLicence.Text = string.Format("Лицензия: {0}, {1}", HEdit2.LicOwner, HEdit2.LicDate);
			else
				labelLicence.Text = "Программа не зарегистрирована";
		}

		/// <summary>
		/// Controls are stacked from the previous one's position, so the picture gets its image
		/// first; client width is the picture width plus margin, at least 360.
		/// </summary>
		private void InitializeComponent()
		{
			this.picture = new System.Windows.Forms.PictureBox();
			this.labelVersion = new System.Windows.Forms.Label();
			this.labelLicence = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// picture
			// 
			this.picture.Image = Start_Images.start_he2;
			this.picture.Location = new System.Drawing.Point(12, 12);
			this.picture.Name = "picture";
			this.picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			// 
			// labelVersion
			// 
			this.labelVersion.AutoSize = true;
			this.labelVersion.Location = new System.Drawing.Point(12, this.picture.Bottom + 12);
			this.labelVersion.Name = "labelVersion";
			// 
			// labelLicence
			// 
			this.labelLicence.AutoSize = true;
			this.labelLicence.Location = new System.Drawing.Point(12, this.labelVersion.Top + 24);
			this.labelLicence.Name = "labelLicence";
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(12, this.labelLicence.Top + 32);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(100, 28);
			this.btnClose.Text = "Закрыть";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.btnClose;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(Math.Max(this.picture.Right + 12, 360), this.btnClose.Bottom + 12);
			this.Controls.Add(this.picture);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelLicence);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "О программе";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
