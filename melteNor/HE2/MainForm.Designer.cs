using System.Windows.Forms;

using melteNor.UI;

namespace melteNor.HE2
{
	partial class MainForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private SimpleContainer frame;
		private MenuStrip menuMain;
		private ToolStripMenuItem mmi_File;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel labelHint;
		private ToolStrip toolBar;
		private ToolStripSeparator toolStripSeparator1;
		private Panel panel1;
		private ToolStripMenuItem mmi_Edit;
		private ToolStripMenuItem mmi_Curves;
		private ToolStripMenuItem mmi_Page;
		private ToolStripMenuItem mmi_Help;
		private SplitContainer splitContainer;
		private UI.CurveListBox listCurves;
		private ContextMenuStrip menuList;
		private ToolStrip toolList;
		private ToolStripSplitButton btnSelect;
		private ToolStripMenuItem btnSelectPrint;
		private ToolStripMenuItem btnSelectControl, btnSelectCalibr;
		private ToolStripMenuItem btnSelectDeleting;
		private ToolStripMenuItem mmi_Lyth;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.frame = new melteNor.UI.SimpleContainer();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.labelHint = new System.Windows.Forms.ToolStripStatusLabel();
			this.menuMain = new System.Windows.Forms.MenuStrip();
			this.mmi_File = new System.Windows.Forms.ToolStripMenuItem();
			this.mmi_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.mmi_Curves = new System.Windows.Forms.ToolStripMenuItem();
			this.mmi_Lyth = new System.Windows.Forms.ToolStripMenuItem();
			this.mmi_Page = new System.Windows.Forms.ToolStripMenuItem();
			this.mmi_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.toolBar = new System.Windows.Forms.ToolStrip();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.panel1 = new System.Windows.Forms.Panel();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.toolList = new System.Windows.Forms.ToolStrip();
			this.btnSelect = new System.Windows.Forms.ToolStripSplitButton();
			this.btnSelectPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.btnSelectControl = new System.Windows.Forms.ToolStripMenuItem();
			this.btnSelectCalibr = new System.Windows.Forms.ToolStripMenuItem();
			this.btnSelectDeleting = new System.Windows.Forms.ToolStripMenuItem();
			this.menuList = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.listCurves = new melteNor.HE2.UI.CurveListBox();
			this.statusStrip1.SuspendLayout();
			this.menuMain.SuspendLayout();
			this.toolBar.SuspendLayout();
			this.panel1.SuspendLayout();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.toolList.SuspendLayout();
			this.SuspendLayout();
			// 
			// frame
			// 
			this.frame.BackColor = System.Drawing.SystemColors.Control;
			this.frame.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.frame.CurrentControl = null;
			this.frame.Dock = System.Windows.Forms.DockStyle.Fill;
			this.frame.Location = new System.Drawing.Point(0, 0);
			this.frame.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.frame.Name = "frame";
			this.frame.Size = new System.Drawing.Size(714, 191);
			this.frame.TabIndex = 2;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.labelHint});
			this.statusStrip1.Location = new System.Drawing.Point(0, 244);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 13, 0);
			this.statusStrip1.Size = new System.Drawing.Size(949, 26);
			this.statusStrip1.TabIndex = 0;
			// 
			// labelHint
			// 
			this.labelHint.Font = new System.Drawing.Font("Tahoma", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelHint.Name = "labelHint";
			this.labelHint.Size = new System.Drawing.Size(105, 21);
			this.labelHint.Text = "Hole editor 2";
			// 
			// menuMain
			// 
			this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmi_File,
            this.mmi_Edit,
            this.mmi_Curves,
            this.mmi_Lyth,
            this.mmi_Page,
            this.mmi_Help});
			this.menuMain.Location = new System.Drawing.Point(0, 0);
			this.menuMain.Name = "menuMain";
			this.menuMain.Padding = new System.Windows.Forms.Padding(5, 2, 0, 2);
			this.menuMain.Size = new System.Drawing.Size(949, 28);
			this.menuMain.TabIndex = 1;
			this.menuMain.Text = "menuStrip1";
			// 
			// mmi_File
			// 
			this.mmi_File.Name = "mmi_File";
			this.mmi_File.Size = new System.Drawing.Size(57, 24);
			this.mmi_File.Text = "Файл";
			// 
			// mmi_Edit
			// 
			this.mmi_Edit.Name = "mmi_Edit";
			this.mmi_Edit.Size = new System.Drawing.Size(123, 24);
			this.mmi_Edit.Text = "Редактировать";
			// 
			// mmi_Curves
			// 
			this.mmi_Curves.Name = "mmi_Curves";
			this.mmi_Curves.Size = new System.Drawing.Size(75, 24);
			this.mmi_Curves.Text = "Кривые";
			// 
			// mmi_Lyth
			// 
			this.mmi_Lyth.Name = "mmi_Lyth";
			this.mmi_Lyth.Size = new System.Drawing.Size(95, 24);
			this.mmi_Lyth.Text = "Литология";
			// 
			// mmi_Page
			// 
			this.mmi_Page.Name = "mmi_Page";
			this.mmi_Page.Size = new System.Drawing.Size(70, 24);
			this.mmi_Page.Text = "Печать";
			// 
			// mmi_Help
			// 
			this.mmi_Help.Name = "mmi_Help";
			this.mmi_Help.Size = new System.Drawing.Size(81, 24);
			this.mmi_Help.Text = "Помощь";
			// 
			// toolBar
			// 
			this.toolBar.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1});
			this.toolBar.Location = new System.Drawing.Point(0, 28);
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(949, 25);
			this.toolBar.TabIndex = 3;
			this.toolBar.Text = "toolStrip1";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.splitContainer);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 53);
			this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(949, 191);
			this.panel1.TabIndex = 4;
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Location = new System.Drawing.Point(0, 0);
			this.splitContainer.Margin = new System.Windows.Forms.Padding(4);
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.toolList);
			this.splitContainer.Panel1.Controls.Add(this.listCurves);
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.frame);
			this.splitContainer.Size = new System.Drawing.Size(949, 191);
			this.splitContainer.SplitterDistance = 230;
			this.splitContainer.SplitterWidth = 5;
			this.splitContainer.TabIndex = 3;
			// 
			// toolList
			// 
			this.toolList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSelect});
			this.toolList.Location = new System.Drawing.Point(0, 0);
			this.toolList.Name = "toolList";
			this.toolList.Size = new System.Drawing.Size(230, 27);
			this.toolList.TabIndex = 1;
			this.toolList.Text = "toolStrip1";
			// 
			// btnSelect
			// 
			this.btnSelect.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSelectPrint,
            this.btnSelectControl,
            this.btnSelectCalibr,
            this.btnSelectDeleting});
			this.btnSelect.Image = ((System.Drawing.Image)(resources.GetObject("btnSelect.Image")));
			this.btnSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new System.Drawing.Size(101, 24);
			this.btnSelect.Text = "Выбрать";
			this.btnSelect.ButtonClick += new System.EventHandler(this.DoSelect_Click);
			// 
			// btnSelectPrint
			// 
			this.btnSelectPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectPrint.Image")));
			this.btnSelectPrint.Name = "btnSelectPrint";
			this.btnSelectPrint.Size = new System.Drawing.Size(162, 24);
			this.btnSelectPrint.Text = "Печать";
			this.btnSelectPrint.Click += new System.EventHandler(this.DoSelect_Click);
			// 
			// btnSelectControl
			// 
			this.btnSelectControl.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectControl.Image")));
			this.btnSelectControl.Name = "btnSelectControl";
			this.btnSelectControl.Size = new System.Drawing.Size(162, 24);
			this.btnSelectControl.Text = "Контроль";
			this.btnSelectControl.Click += new System.EventHandler(this.DoSelect_Click);
			// 
			// btnSelectCalibr
			// 
			this.btnSelectCalibr.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectCalibr.Image")));
			this.btnSelectCalibr.Name = "btnSelectCalibr";
			this.btnSelectCalibr.Size = new System.Drawing.Size(162, 24);
			this.btnSelectCalibr.Text = "Калибровка";
			this.btnSelectCalibr.Click += new System.EventHandler(this.DoSelect_Click);
			// 
			// btnSelectDeleting
			// 
			this.btnSelectDeleting.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectDeleting.Image")));
			this.btnSelectDeleting.Name = "btnSelectDeleting";
			this.btnSelectDeleting.Size = new System.Drawing.Size(162, 24);
			this.btnSelectDeleting.Text = "Удаление";
			this.btnSelectDeleting.Click += new System.EventHandler(this.DoSelect_Click);
			// 
			// menuList
			// 
			this.menuList.Name = "menuList";
			this.menuList.Size = new System.Drawing.Size(61, 4);
			// 
			// listCurves
			// 
			this.listCurves.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listCurves.ContextMenuStrip = this.menuList;
			this.listCurves.Curves = new melteNor.HE2.Data.Curve[0];
			this.listCurves.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.listCurves.DrawRange = true;
			this.listCurves.DrawStatusIcon = true;
			this.listCurves.Font = new System.Drawing.Font("Arial", 11F);
			this.listCurves.FormattingEnabled = true;
			this.listCurves.ItemHeight = 25;
			this.listCurves.Location = new System.Drawing.Point(4, 34);
			this.listCurves.Margin = new System.Windows.Forms.Padding(4);
			this.listCurves.Name = "listCurves";
			this.listCurves.SelectedCurves = new melteNor.HE2.Data.Curve[0];
			this.listCurves.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listCurves.Size = new System.Drawing.Size(228, 79);
			this.listCurves.TabIndex = 0;
			this.listCurves.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DoCurveList_KeyUp);
			this.listCurves.SelectedValueChanged += new System.EventHandler(this.DoSelectCurves);
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(949, 270);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.menuMain);
			this.Controls.Add(this.statusStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.Name = "MainForm";
			this.Text = "HoleEditor 2";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DoForm_Closing);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.MainForm_DragOver);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.menuMain.ResumeLayout(false);
			this.menuMain.PerformLayout();
			this.toolBar.ResumeLayout(false);
			this.toolBar.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel1.PerformLayout();
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.toolList.ResumeLayout(false);
			this.toolList.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
