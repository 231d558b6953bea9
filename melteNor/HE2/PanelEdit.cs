/*
 * Hosts a curve view under a toolbar and keeps it in step with the shared editor state in HEdit2:
 * the selected curves, curve data and undo changes, and the loaded document's lyth, marks and
 * ranges. The constructor builds the controls, subscribes to those events, then fills both context
 * menus and the toolbar from ActionList by action name. The selection and data handlers act only
 * while the panel has a parent, and OnParentChanged catches up on the selection when the panel is
 * attached again. The resize handler keeps the view filling the area below the toolbar.
 */
#region Import directives

using System;
using System.Windows.Forms;

using melteNor.IO;
using melteNor.HE2.Data;
using melteNor.HE2.Lyth;
using melteNor.HE2.UI;

    #endregion
    
namespace melteNor.HE2
{
    public class PanelEdit : UserControl
    {
        /// <summary>
        /// Created when the class is first initialised, so the constructor's HEdit2 subscriptions
        /// are made at that moment.
        /// </summary>
        public static readonly PanelEdit Instance = new PanelEdit();

        private System.ComponentModel.IContainer components;
        private CurveViewBox viewCurves;
        private ToolStrip toolBar;
        private ContextMenuStrip viewMenu;
        private ContextMenuStrip viewSelectionMenu;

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
            this.viewCurves = new melteNor.HE2.UI.CurveViewBox();
            this.viewMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewSelectionMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(526, 25);
            this.toolBar.TabIndex = 4;
            this.toolBar.Text = "toolStrip1";
            // 
            // viewCurves
            // 
            this.viewCurves.Curves = new melteNor.HE2.Data.Curve[0];
            this.viewCurves.DefaultMenu = this.viewMenu;
            this.viewCurves.DefaultSelectedMenu = this.viewSelectionMenu;
            this.viewCurves.Location = new System.Drawing.Point(0, 24);
            this.viewCurves.Lyth = null;
            this.viewCurves.Margin = new System.Windows.Forms.Padding(4);
            this.viewCurves.Marks = null;
            this.viewCurves.Mode = melteNor.HE2.UI.CurveViewMode.Selection;
            this.viewCurves.Name = "viewCurves";
            this.viewCurves.Ranges = null;
            this.viewCurves.Size = new System.Drawing.Size(522, 252);
            this.viewCurves.TabIndex = 3;
            // 
            // viewMenu
            // 
            this.viewMenu.Name = "menuView";
            this.viewMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // viewSelectionMenu
            // 
            this.viewSelectionMenu.Name = "viewSelectionMenu";
            this.viewSelectionMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // PanelEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.viewCurves);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "PanelEdit";
            this.Size = new System.Drawing.Size(526, 281);
            this.Resize += new System.EventHandler(this.DoSizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public PanelEdit()
        {
            InitializeComponent();

            // Undo changes and curve data changes both go to DoCurvesData_Changed, which repaints
            // without reassigning the curve array.
            HEdit2.Selected.CurvesChanged += new EmptyEventHandler(DoSelectedCurves_Changed);
            HEdit2.Selected.CurvesDataChanged += new EmptyEventHandler(DoCurvesData_Changed);
            HEdit2.DocumentLoaded += new DocEventHandler(OnDocumentLoaded);
            HEdit2.LythChanged += new DocEventHandler(OnLythChanged);
            HEdit2.Undo.Changed += new EmptyEventHandler(DoCurvesData_Changed);

            // Runs after InitializeComponent because it fills the Items collections of the strips
            // created there.
            CreateMenus();
        }
        private void CreateMenus()
        {
            // The view shows viewMenu as its default menu and viewSelectionMenu when a range is
            // selected; the second one adds range, clipboard and range-removal actions.
            ActionList.CreateMenu(viewMenu.Items,
                "Curves.Properties", "Curves.Calc", "Curves.Interpolate", "Marks.CorrectDepth", "-",
                "View.Zoom.OneScale", "View.Zoom.Tile", "View.Zoom.All", "-",
                "Marks.Remove");
            
            ActionList.CreateMenu(viewSelectionMenu.Items,
                "Curves.Properties", "Curves.Calc", "Curves.Interpolate", "Marks.CorrectDepth", "-",
                "UserRange.Add", "-",
                "Edit.Cut", "Edit.Copy", "Edit.Paste", "-",
                "View.Zoom.OneScale", "View.Zoom.Tile", "View.Zoom.All", "-",
                "Curves.RemoveRange", "Marks.Remove");
            

            ActionList.CreateToolBar(toolBar.Items,
                "Edit.Mode.Select", "Edit.Mode.Pen", "Edit.Mode.Shift", "Edit.Mode.Zoom", "-",
                "View.Marks.Values", "View.Curve.Points", "View.Curve.Value0", "View.Curve.Depth0", "View.Curve.DepthNet", "View.Curve.ValueNet", "View.Curve.Fill", "-",
                "Curve.Stat.Min", "Curve.Stat.Max", "Curve.Stat.Avg", "Curve.Stat.Mediana", "Curve.Stat.Mod", "Curve.Stat.AvgSquare", "-",
                "Curve.Stat.Common"
                );
        }
        /// <summary>
        /// Holds no state of its own and forwards straight to the view.
        /// </summary>
        public CurveViewMode Mode
        {
            get { return viewCurves.Mode; }
            set { viewCurves.Mode = value; }
        }

        /// <summary>
        /// On attach, the view takes the current curve selection, because changes made while
        /// detached were ignored. On detach, the mode is reset to Selection so the panel reopens in
        /// that mode.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            if (Parent != null)
            {
                viewCurves.Curves = HEdit2.Selected.Curves;
            }
            else
            {
                Mode = CurveViewMode.Selection;
            }
        }
        private void DoSelectedCurves_Changed()
        {
            // While detached, selection changes are dropped; OnParentChanged reassigns the curves
            // on the next attach.
            if (Parent != null)
            {
                viewCurves.Curves = HEdit2.Selected.Curves;
            }
        }
        private void DoCurvesData_Changed()
        {
            if (Parent != null)
            {
                // Data edits keep the same curve objects, so a repaint is enough.
                viewCurves.Refresh(); 
            }
        }
        private void DoSizeChanged(object sender, EventArgs e)
        {
            // With the designer size 526x281 and a 25-pixel toolbar, the view is placed at top 25
            // and sized 526x256.
            viewCurves.Top = toolBar.Height;
            viewCurves.Width = ClientSize.Width;
            viewCurves.Height = ClientSize.Height - viewCurves.Top;
        }
        private void OnDocumentLoaded(Document doc)
        {
            // A null document clears all three, so the view keeps nothing from the previous
            // document.
            if (doc != null)
            {
                viewCurves.Lyth = doc.Lyth;
                viewCurves.Marks = doc.Marks;
                viewCurves.Ranges = doc.Ranges;
            }
            else
            {
                viewCurves.Lyth = null;
                viewCurves.Marks = null;
                viewCurves.Ranges = null;
            }
        }
        private void OnLythChanged(Document doc)
        {
            if (doc != null)
            {
                // Only the lyth is replaced; marks and ranges keep the values set when the
                // document was loaded.
                viewCurves.Lyth = doc.Lyth;
            }
            else
            {
                viewCurves.Lyth = null;
            }
        }
    }
}
