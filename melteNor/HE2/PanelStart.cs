/*
 * White start-mode panel showing the start picture, with links to the File.New, File.Open and
 * Help.Help actions under it.
 */
using System;
using System.Windows.Forms;

using melteNor.HE2.Action;

namespace melteNor.HE2
{
	/// <summary>
	/// Панель режима HeMode.Start: картинка и ссылки на команды начала работы
	/// </summary>
	public class PanelStart : UserControl
	{
		private PictureBox picture;
		private LinkList links;

		public PanelStart()
		{
			InitializeComponent();

			// Команды берутся из ActionList, поэтому панель создаётся после ActionManager.CreateActions
			links.AddLink(ActionList.GetAction("File.New"));
			links.AddLink(ActionList.GetAction("File.Open"));
			links.AddLink(ActionList.GetAction("Help.Help"));
		}

		/// <summary>
		/// The links go under the picture, whose height comes from its image through AutoSize.
		/// </summary>
		private void InitializeComponent()
		{
			this.picture = new System.Windows.Forms.PictureBox();
			this.links = new melteNor.HE2.LinkList();
			this.SuspendLayout();
			// 
			// picture
			// 
			this.picture.Image = Start_Images.start_he2;
			this.picture.Location = new System.Drawing.Point(10, 10);
			this.picture.Name = "picture";
			this.picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			// 
			// links
			// 
			this.links.Location = new System.Drawing.Point(10, this.picture.Bottom + 10);
			this.links.Name = "links";
			// 
			// PanelStart
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.picture);
			this.Controls.Add(this.links);
			this.Name = "PanelStart";
			this.ResumeLayout(false);
		}
	}
}
