/*
 * Shows one page of the current document in a GlyphBox, with a top toolbar holding a page picker
 * and page actions, a left toolbar of item actions and a context menu, all built from ActionList
 * by action name. The page list and HEdit2.Selected.Page drive each other: picking an entry writes
 * that page to the selection, and a selection change, handled only while the panel has a parent,
 * puts the page into both the list and the view. A PagesChanged event refills the list and keeps
 * the shown page when it is still present. Selection changes inside the view call
 * ActionList.Update.
 */
#region Import Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using melteNor.IO;
using melteNor.HE2.Lyth;
using melteNor.HE2.Print;
using melteNor.HE2.UI;

#endregion


namespace melteNor.HE2
{
    /// <summary>
    /// Page layout panel. One shared instance is created on first use and hooks document events for
    /// the whole run.
    /// </summary>
    public class PanelPage : UserControl
    {
        static PanelPage _instance;
        /// <summary>
        /// The constructor stores itself in _instance, so after the first read every later read
        /// returns that same object.
        /// </summary>
        public static PanelPage Instance => _instance ?? new PanelPage();

        private System.ComponentModel.IContainer components;
        private ToolStrip toolBar;
        private ToolStripLabel toolStripLabel1;
        private GlyphBox viewPage;
        private ToolStripComboBox listPages;
        private ToolStripSeparator toolStripSeparator1;
        private ContextMenuStrip viewMenu;
        /// <summary>
        /// Docked to the left; the resize handler places viewPage to its right.
        /// </summary>
        private ToolStrip toolItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.listPages = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.viewMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolItem = new System.Windows.Forms.ToolStrip();
            this.viewPage = new melteNor.HE2.UI.GlyphBox();
            this.toolBar.SuspendLayout();
            this.SuspendLayout();
            this.toolBar.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.listPages,
            this.toolStripSeparator1});
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(557, 25);
            this.toolBar.TabIndex = 1;
            this.toolBar.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(76, 22);
            this.toolStripLabel1.Text = "Страница";
            // 
            // listPages
            // 
            this.listPages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.listPages.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.listPages.Name = "listPages";
            this.listPages.Size = new System.Drawing.Size(199, 25);
            this.listPages.SelectedIndexChanged += new System.EventHandler(this.DoListPagesSelected_Changed);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // viewMenu
            // 
            this.viewMenu.Name = "viewMenu";
            this.viewMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // toolItem
            // 
            this.toolItem.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolItem.Location = new System.Drawing.Point(0, 25);
            this.toolItem.Name = "toolItem";
            this.toolItem.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.toolItem.Size = new System.Drawing.Size(26, 252);
            this.toolItem.TabIndex = 3;
            this.toolItem.Text = "toolStrip1";
            // 
            // viewPage
            // 
            this.viewPage.Location = new System.Drawing.Point(29, 27);
            this.viewPage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.viewPage.Mode = melteNor.HE2.PageEditMode.Select;
            this.viewPage.Name = "viewPage";
            this.viewPage.Page = null;
            this.viewPage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.viewPage.Selected = null;
            this.viewPage.Size = new System.Drawing.Size(525, 248);
            this.viewPage.SurfaceMenu = this.viewMenu;
            this.viewPage.TabIndex = 2;
            this.viewPage.Zoom = 1F;
            this.viewPage.SelectedChanged += new System.EventHandler(this.DoSelected_Changed);
            // 
            // PanelPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.viewPage);
            this.Controls.Add(this.toolItem);
            this.Controls.Add(this.toolBar);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "PanelPage";
            this.Size = new System.Drawing.Size(557, 277);
            this.Resize += new System.EventHandler(this.DoSizeChanged);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public PanelPage()
        {
            // Set before the menus: building them asks the item commands about Instance
            _instance = this;
            InitializeComponent();

            InitMenus();

            // PagesChanged refills the list; PageChanged moves the list and the view to the newly
            // selected page.
            HEdit2.PagesChanged += new EmptyEventHandler(DoPages_Changed);

            HEdit2.Selected.PageChanged += new EmptyEventHandler(DoSelectedPage_Changed);

            // Filling the list selects the shown page (else the first), and that selection change
            // is written back to HEdit2.Selected.Page.
            UpdatePageList();
        }
        private void InitMenus()
        {
            ActionList.CreateToolBar(
                toolBar.Items,
                "Page.Add", "Page.Remove", "-",
                "Edit.Values", "-",
                "Page.ZoomOut", "Page.ZoomIn", "-",
                "Page.Mode.Select", "Page.Mode.Hand", "-",
                "View.Page.Breaks");

            ActionList.CreateToolBar(
                toolItem.Items,
                "Page.Item.Font", "Page.Item.Color", "-",
                "Page.Template.Load", "Page.Template.Save", "-",
                "Page.Item.Lock", "Page.Item.CurveFill", "Page.Item.Remove");

            ActionList.CreateMenu(
                viewMenu.Items,
                "Page.Item.Properties", "Page.Properties", "Edit.Values", "-",
                "Page.Item.AddHead", "Page.Item.AddCurveList", "Page.Item.AddTextBox", "Page.AddCurves", "-",
                "Page.Template.Load", "Page.Template.Save", "-",
                "Page.ZoomIn", "Page.ZoomOut", "-",
                "Page.Item.Remove");
        }
        /// <summary>
        /// Zoom, Mode and SelectedItem keep no state and forward to viewPage.
        /// </summary>
        public float Zoom
        {
            get { return viewPage.Zoom; }
            set { viewPage.Zoom = value; }
        }
        public PageEditMode Mode
        {
            get { return viewPage.Mode; }
            set { viewPage.Mode = value; }
        }
        public Glyph SelectedItem
        {
            get { return viewPage.Selected; }
            set { viewPage.Selected = value; }
        }
        public PointF MousePos
        {
            // Read-only; the value comes from viewPage.
            get { return viewPage.MousePos; }
        }

        // Page list in toolbar

        private void UpdatePageList()
        {
            // Refill page list
            listPages.BeginUpdate();
            // Clearing the items resets the selection, so the shown page is taken first. If there
            // is no document or it has no pages, the list stays empty with nothing selected.
            PrintPage shown = HEdit2.Selected.Page;
            listPages.Items.Clear();
            if (HEdit2.Document != null)
            {
                foreach (PrintPage p in HEdit2.Document.Pages)
                {
                    listPages.Items.Add(p);
                }
            }
            if (listPages.Items.Count > 0)
            {
                // With pages A, B and C and B shown, the index is 1; if the shown page was
                // removed, IndexOf gives -1 and Math.Max turns it into 0; with no shown page the
                // first entry is taken.
                listPages.SelectedIndex = shown == null ? 0 : Math.Max(0, listPages.Items.IndexOf(shown));
            }
            listPages.EndUpdate();
        }
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // On attach, the list and view pick up any page selection made while detached; on
            // detach, the handler returns at once.
            DoSelectedPage_Changed();
        }
        private void DoPages_Changed()
        {
            UpdatePageList();
        }
        private void DoSelectedPage_Changed()
        {
            if (Parent == null) return;
            // Setting SelectedItem can raise SelectedIndexChanged, which writes this same page
            // back to HEdit2.Selected.Page.
            listPages.SelectedItem = HEdit2.Selected.Page;
            viewPage.Page = HEdit2.Selected.Page;
        }
        private void DoListPagesSelected_Changed(object sender, EventArgs e)
        {
            // With nothing selected, or an item that is not a PrintPage, the cast gives null and
            // the selection is cleared.
            HEdit2.Selected.Page = listPages.SelectedItem as PrintPage;
        }
        private void DoSelected_Changed(object sender, EventArgs e)
        {
            // Fires on each change of the selected glyph in viewPage, not on page changes.
            ActionList.Update();
        }
        private void DoSizeChanged(object sender, EventArgs e)
        {
            viewPage.Left = toolItem.Width;
            viewPage.Top = toolBar.Height;
            // With the designer size 557x277, a 26-pixel item toolbar and a 25-pixel top toolbar,
            // the page view sits at (26, 25) and is sized 531x252.
            viewPage.Width = ClientSize.Width - viewPage.Left;
            viewPage.Height = ClientSize.Height - viewPage.Top;
        }
    }
}
