/*
 * User control that combines a depth scale, a split container with a Lyth surface and a curve
 * surface, a scroll bar and a value scale along the bottom. It keeps one full depth range and one
 * visible depth range. VisibleDepth clamps the visible range to the full one and pushes the result
 * into the depth scale, both surfaces and the scroll bar. Each child that changes depth raises an
 * event that is routed back through VisibleDepth, which keeps them in step. Shift with the wheel
 * pans the curves' values, and double-clicking a value bar adds a mark to the curves of that name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Data;
using melteNor.UI;
using melteNor.HE2.Lyth;

namespace melteNor.HE2.UI
{
	public class CurveViewBox : UserControl
	{
		#region Designer C

		private System.ComponentModel.IContainer components;
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private ScaleBar scaleDepth;
		private ValueBarArray scaleValues;
		private CurveViewSurface viewCurves;
		private LythViewSurface viewLyth;
		private System.Windows.Forms.SplitContainer splitContainer;
		private RangeScrollBar vScroll;

		private void InitializeComponent()
		{
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.viewLyth = new LythViewSurface();
			this.viewCurves = new CurveViewSurface();
			this.vScroll = new RangeScrollBar();
			this.scaleValues = new ValueBarArray();
			this.scaleDepth = new ScaleBar();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer
			// 
			this.splitContainer.Location = new System.Drawing.Point(37, 3);
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.viewLyth);
			this.splitContainer.Panel1Collapsed = true;
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.viewCurves);
			this.splitContainer.Size = new System.Drawing.Size(646, 334);
			this.splitContainer.SplitterDistance = 100;
			this.splitContainer.SplitterWidth = 5;
			this.splitContainer.TabIndex = 9;
			this.splitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(OnSplitterMoved);
			// 
			// viewLyth
			// 
			this.viewLyth.BackColor = System.Drawing.Color.White;
			this.viewLyth.Cursor = System.Windows.Forms.Cursors.Hand;
			this.viewLyth.Dock = System.Windows.Forms.DockStyle.Fill;
			this.viewLyth.Location = new System.Drawing.Point(0, 0);
			this.viewLyth.Lyth = null;
			this.viewLyth.Marks = null;
			this.viewLyth.Name = "viewLyth";
			this.viewLyth.Ranges = null;
			this.viewLyth.Size = new System.Drawing.Size(100, 100);
			this.viewLyth.TabIndex = 8;
			this.viewLyth.VisibleDepthChanged += new System.EventHandler(DoLythDepthChanged);
			// 
			// viewCurves
			// 
			this.viewCurves.BackColor = System.Drawing.Color.White;
			this.viewCurves.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.viewCurves.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.viewCurves.Curves = new melteNor.HE2.Data.Curve[] {};
			this.viewCurves.Dock = DockStyle.Fill;
			this.viewCurves.Extended = true;
			this.viewCurves.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.viewCurves.Location = new System.Drawing.Point(0, 0);
			this.viewCurves.Marks = null;
			this.viewCurves.Mode = melteNor.HE2.UI.CurveViewMode.Null;
			this.viewCurves.Name = "viewCurves";
			this.viewCurves.Ranges = null;
			this.viewCurves.Size = new System.Drawing.Size(646, 334);
			this.viewCurves.TabIndex = 7;
			this.viewCurves.VisibleDepthChanged += new System.EventHandler(this.OnCurvesDepthChanged);
			this.viewCurves.SelectedDepthChanged += new EventHandler(DoSelectedDepth_Changed);

			// 
			// vScroll
			// 
			this.vScroll.LargeChange = 900;
			this.vScroll.Location = new System.Drawing.Point(713, 3);
			this.vScroll.Maximum = 100000;
			this.vScroll.Name = "vScroll";
			this.vScroll.Size = new System.Drawing.Size(25, 337);
			this.vScroll.TabIndex = 10;
			this.vScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnScrollChanged);
			// 
			// scaleValues
			// 
			this.scaleValues.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)

			| System.Windows.Forms.AnchorStyles.Right)));
			this.scaleValues.Bars = new string[0];
			this.scaleValues.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.scaleValues.Location = new System.Drawing.Point(142, 342);
			this.scaleValues.Name = "scaleValues";
			this.scaleValues.Size = new System.Drawing.Size(585, 100);
			this.scaleValues.TabIndex = 6;
			this.scaleValues.RangeChanged += new EventHandler(DoValueRange_Changed);
			this.scaleValues.BarDoubleClick += new ScaleBar.ClickHandler(DoBarDoubleClick);
			// 
			// scaleDepth
			// 
			this.scaleDepth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left));
			this.scaleDepth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.scaleDepth.Cursor = System.Windows.Forms.Cursors.Hand;
			this.scaleDepth.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.scaleDepth.IsMovable = true;
			this.scaleDepth.IsScalable = true;
			this.scaleDepth.LargeStep = (double) 10;
			this.scaleDepth.Location = new System.Drawing.Point(0, 0);
			this.scaleDepth.Name = "scaleDepth";
			this.scaleDepth.Orientation = ScaleOrientation.Vertical;
			this.scaleDepth.Size = new System.Drawing.Size(30, 337);
			this.scaleDepth.SmallMarkSize = 4;
			this.scaleDepth.SmallStep = (double) 1;
			this.scaleDepth.TabIndex = 5;
			this.scaleDepth.RangeChanged += new EventHandler(this.OnScaleDepthChanged);
			// 
			// CurveViewBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.vScroll);
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.scaleValues);
			this.Controls.Add(this.scaleDepth);
			this.Name = "CurveViewBox";
			this.Size = new System.Drawing.Size(758, 442);
			this.Resize += new EventHandler(DoSizeChanged);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Starting ranges; the Curves and Lyth setters replace the full range.
		/// </summary>
		private Range _visibledepth = new Range(0, 100);
		private Range _fulldepth = new Range(-20, 120);

		public CurveViewBox() {
			InitializeComponent();

			viewCurves.MouseWheel += new MouseEventHandler(DoMouseWheel);
			viewCurves.KeyDown += new KeyEventHandler(DoKeyDown);
			viewCurves.KeyUp += new KeyEventHandler(DoKeyUp);
		}

		EventHandler d_SelectedDepthChanged;
		public event EventHandler SelectedDepthChanged
		{
			add { d_SelectedDepthChanged += value; }
			remove { d_SelectedDepthChanged -= value; }
		}

		public Curve[] Curves
		{
			get { return viewCurves.Curves; }
			set
			{
				// The value scale gets one bar for each distinct curve name, and the full depth is
				// rebuilt from both surfaces with the Range | operator.
				viewCurves.Curves = value;
				CurveList.GetRange(value);
				scaleValues.Bars = CurveList.GetUniqueNames(value);

				FullDepth = viewCurves.FullDepth | viewLyth.FullDepth;
				ArrangeBlocks();
			}
		}
		public UserMarks Marks
		{
			get { return viewCurves.Marks; }
			set { viewCurves.Marks = value; viewLyth.Marks = value; }
		}
		public UserRanges Ranges
		{
			get { return viewCurves.Ranges; }
			set { viewCurves.Ranges = value; viewLyth.Ranges = value; }
		}
		public LythCol Lyth {
			get { return viewLyth.Lyth; }
			set {
				viewLyth.Lyth = value;
				// The Lyth panel is shown only while there is a Lyth column.
				splitContainer.Panel1Collapsed = (value == null);

				FullDepth = viewCurves.FullDepth | viewLyth.FullDepth;
				ArrangeBlocks();
			}
		}

		public ContextMenuStrip DefaultMenu
		{
			get { return viewCurves.DefaultMenu; }
			set { viewCurves.DefaultMenu = value; }
		}

		public ContextMenuStrip DefaultSelectedMenu
		{
			get { return viewCurves.DefaultSelectedMenu; }
			set { viewCurves.DefaultSelectedMenu = value; }
		}

		public Range FullDepth
		{
			get { return _fulldepth; }
			set {
				_fulldepth = value;
				// _fulldepth is assigned before VisibleDepth is set, so the visible range is
				// clamped against the new bounds. Example: full (0,50) and visible (40,60) give
				// (30,50).
				if (_fulldepth.IsNull) _fulldepth = VisibleDepth;

				if (_fulldepth.Size < _visibledepth.Size)
					VisibleDepth = _fulldepth;

				if (_visibledepth.Min < _fulldepth.Min)
					VisibleDepth = new Range(_fulldepth.Min, _fulldepth.Min + _visibledepth.Size);

				if (_visibledepth.Max > _fulldepth.Max)
					VisibleDepth = new Range(_fulldepth.Max - _visibledepth.Size, _fulldepth.Max);

				vScroll.FullRange = _fulldepth;
			}
		}

		public Range VisibleDepth
		{
			get { return _visibledepth; }

			set
			{
				// A null range is ignored. A span narrower than 0.1 is widened with Expand(0.1), a
				// span wider than the full range becomes the full range, and then the span is
				// shifted inside it. Example: full (-20,120) and value (110,130) give (100,120).
				if (value.IsNull) return;

				_visibledepth = value;
				if (_visibledepth.Size < 0.1)
					_visibledepth = _visibledepth.Expand( 0.1);

				if (_visibledepth.Size > _fulldepth.Size)
					_visibledepth = _fulldepth;

				if (_visibledepth.Min < _fulldepth.Min)
					_visibledepth = new Range(_fulldepth.Min, _fulldepth.Min + _visibledepth.Size);

				if (_visibledepth.Max > _fulldepth.Max)
					_visibledepth = new Range(_fulldepth.Max - _visibledepth.Size, _fulldepth.Max);

				scaleDepth.Range = _visibledepth;
				viewCurves.VisibleDepth = _visibledepth;
				viewLyth.VisibleDepth = _visibledepth;
				vScroll.VisibleRange = _visibledepth;
			}
		}

		public CurveViewMode Mode {
			get { return viewCurves.Mode; }
			set { viewCurves.Mode = value; }
		}

		/// <summary>
		/// Repaints the surfaces too: they sit inside the split container's panels, and Mono's
		/// Refresh invalidates direct children only.
		/// </summary>
		public override void Refresh()
		{
			base.Refresh();
			viewCurves.Refresh();
			viewLyth.Refresh();
		}

		#region To View Childs

		/// <summary>
		/// Raises the event again with this control as the sender.
		/// </summary>
		private void DoSelectedDepth_Changed(object sender, EventArgs e)
		{
			if (d_SelectedDepthChanged != null)
				d_SelectedDepthChanged(this, e);
		}

		private void DoValueRange_Changed(object sender, EventArgs e)
		{
			viewCurves.Invalidate();
		}

		#endregion

		#region Zoom & Shift & etc

		bool ShiftPressed;
		/// <summary>
		/// The Shift state is read from key events on the curve surface, so it changes only while
		/// that surface has focus.
		/// </summary>
		private void DoKeyDown(object sender, KeyEventArgs e)
		{
			ShiftPressed = e.Shift;
		}
		private void DoKeyUp(object sender, KeyEventArgs e)
		{
			ShiftPressed = e.Shift;
		}

		private void DoMouseWheel(object sender, MouseEventArgs e)
		{
			// One wheel notch (Delta 120) gives k = 0.1, so a value range of (0,100) moves to
			// (10,110).
			if (ShiftPressed)
				MoveHorizontal(e.Delta / 1200.0);
		}

		private void MoveDepth(double shift)
		{
			Range dep = VisibleDepth;
			dep.Min += shift;
			dep.Max += shift;
			VisibleDepth = dep;
		}

		private void MoveHorizontal(double k)
		{
			foreach (Curve crv in this.Curves)
			{
				Range vr = crv.ValueRange;
				double shift = vr.Size * k;
				vr.Min += shift;
				vr.Max += shift;
				crv.ValueRange = vr;
			}
			// The curves' value ranges change in place, so the selection is told to update.
			HEdit2.Selected.UpdateCurves();
		}

		#endregion

		#region Layout

		private void DoSizeChanged(object sender, EventArgs e)
		{
			ArrangeBlocks();
		}

		private void ArrangeBlocks()
		{
			// Scale Depth
			int scaleDepthWidth = scaleDepth.Width; // 30

			// With the default sizes (client 758x442, scroll bar 25 wide, value scale 100 high)
			// this gives 733 and 342, and the split container sits at x=30 with a width of 703.
			int scinnerWidth     = ClientSize.Width - vScroll.Width;
			int scrollsHeight    = ClientSize.Height - scaleValues.Height;
			
			scaleDepth.SetBounds(0, 0, scaleDepth.Width, scrollsHeight);
			splitContainer.SetBounds(scaleDepthWidth, 0, scinnerWidth - scaleDepthWidth, scrollsHeight);

			// The value scale starts where the curve panel starts, so its bars line up under the
			// curves whether or not the rock strip is shown; the panel's width is read once the
			// split container has its new size.
			int scaleValuesWidth = ClientSize.Width - vScroll.Width - viewCurves.Width;

			vScroll.SetBounds(scinnerWidth, 0, vScroll.Width, scrollsHeight);
			
			scaleValues.SetBounds(scaleValuesWidth, scrollsHeight, scinnerWidth - scaleValuesWidth , scaleValues.Height);
		}

		private void DoBarDoubleClick(string text, double value)
		{
			// Rounds to the same number of digits as the status text shows.
			value = Math.Round( value, HEdit2.Options.View.RoundValue);

			UserMark newmark = new UserMark(value, "", Color.Green);
			UserMarkDialog dlg = new UserMarkDialog(newmark);
			if (DialogResult.OK == dlg.ShowDialog())
			{
				// All additions make up one undo step. Each curve whose name matches the bar's
				// text, ignoring case, gets its own copy of the mark.
				HEdit2.Undo.CreateFullUndo("Добавление метки");
				foreach (Curve crv in this.Curves)
					if (text.ToUpper() == crv.Name.ToUpper())
						crv.ValueMarks.Add(new UserMark(newmark));
				HEdit2.Undo.Commit();
				viewCurves.Invalidate();
			}
			// The dialog is disposed whether the user confirms or not.
			dlg.Dispose();
		}

		#endregion

		#region Child events

		void OnSplitterMoved(object sender, SplitterEventArgs e)
		{
			ArrangeBlocks(); 
		}

		private void OnScaleDepthChanged(object sender, EventArgs e)
		{
			// These child handlers all go through VisibleDepth, so the new range is clamped and
			// passed on to every other child.
			VisibleDepth = scaleDepth.Range; 
		}

		private void DoLythDepthChanged(object sender, EventArgs e)
		{
			VisibleDepth = viewLyth.VisibleDepth;
		}

		private void OnCurvesDepthChanged(object sender, EventArgs e)
		{
			VisibleDepth = viewCurves.VisibleDepth;
		}

		private void OnScrollChanged(object sender, ScrollEventArgs e)
		{
			VisibleDepth = vScroll.VisibleRange;
		}

		#endregion
	}
}
