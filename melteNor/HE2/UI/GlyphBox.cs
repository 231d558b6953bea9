/*
 * Hosts a page-editing surface between two rulers, two scroll bars and a ruler source box, and
 * passes the page, zoom, selection, mode and context menu straight through to that surface. When
 * the surface raises ViewChanged, the scroll bars and ruler ranges are recomputed from its visible
 * and total bounds. Scrolling goes the other way and moves the surface origin. Pressing on any
 * ruler area starts a drag of ruler data, and the surface's selection changes are raised again
 * from this control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using melteNor.HE2.Print;

namespace melteNor.HE2.UI
{
/// <summary>
/// Контрол шаблона
/// </summary>

public class GlyphBox : System.Windows.Forms.UserControl
{
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Both bars run 0..10000, set in InitializeComponent, and their values are fractions of the
    /// surface bounds scaled to that maximum.
    /// </summary>
    private System.Windows.Forms.VScrollBar vScroll;
    private System.Windows.Forms.HScrollBar hScroll;
    /// <summary>
    /// All editing state lives in the surface; the properties below read and write it directly, so
    /// this control keeps no copy of page, zoom or selection.
    /// </summary>
    private GlyphSurface surface;
    private melteNor.UI.ScaleBar scaleHorz;
    private melteNor.UI.ScaleBar scaleVert;
    private RullerSourceBox rullerSourceBox1;

    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            if(components != null)components.Dispose();
        }
        base.Dispose( disposing );
    }

	/// <summary>
	/// All three ruler controls share one MouseDown and one DragEnter handler, and both scroll bars
	/// share DoScroll; the surface origin is loaded from the resource file.
	/// </summary>
	private void InitializeComponent()
	{
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlyphBox));
        this.vScroll = new System.Windows.Forms.VScrollBar();
        this.hScroll = new System.Windows.Forms.HScrollBar();
        this.scaleVert = new melteNor.UI.ScaleBar();
        this.scaleHorz = new melteNor.UI.ScaleBar();
        this.rullerSourceBox1 = new melteNor.HE2.UI.RullerSourceBox();
        this.surface = new melteNor.HE2.UI.GlyphSurface();
        this.SuspendLayout();
        // 
        // vScroll
        // 
        this.vScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.vScroll.Location = new System.Drawing.Point(707, 0);
        this.vScroll.Maximum = 10000;
        this.vScroll.Name = "vScroll";
        this.vScroll.Size = new System.Drawing.Size(21, 306);
        this.vScroll.TabIndex = 1;
        this.vScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.DoScroll);
        // 
        // hScroll
        // 
        this.hScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.hScroll.Location = new System.Drawing.Point(0, 366);
        this.hScroll.Maximum = 10000;
        this.hScroll.Name = "hScroll";
        this.hScroll.Size = new System.Drawing.Size(710, 21);
        this.hScroll.TabIndex = 2;
        this.hScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.DoScroll);
        // 
        // scaleVert
        // 
        this.scaleVert.AllowDrop = true;
        this.scaleVert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                    | System.Windows.Forms.AnchorStyles.Left)));
        this.scaleVert.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.scaleVert.Cursor = System.Windows.Forms.Cursors.PanEast;
        this.scaleVert.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.scaleVert.IsMovable = false;
        this.scaleVert.IsScalable = false;
        this.scaleVert.LargeStep = 10;
        this.scaleVert.Location = new System.Drawing.Point(0, 25);
        this.scaleVert.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.scaleVert.Name = "scaleVert";
        this.scaleVert.Orientation = melteNor.UI.ScaleOrientation.Vertical;
        this.scaleVert.Size = new System.Drawing.Size(34, 337);
        this.scaleVert.SmallMarkSize = 4;
        this.scaleVert.SmallStep = 1;
        this.scaleVert.TabIndex = 5;
        this.scaleVert.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DoRullerMouseDown);
        this.scaleVert.DragEnter += new System.Windows.Forms.DragEventHandler(this.DoRuller_DragEnter);
        // 
        // scaleHorz
        // 
        this.scaleHorz.AllowDrop = true;
        this.scaleHorz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.scaleHorz.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.scaleHorz.Cursor = System.Windows.Forms.Cursors.PanSouth;
        this.scaleHorz.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.scaleHorz.IsMovable = false;
        this.scaleHorz.IsScalable = false;
        this.scaleHorz.LargeStep = 10;
        this.scaleHorz.Location = new System.Drawing.Point(32, 0);
        this.scaleHorz.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.scaleHorz.Name = "scaleHorz";
        this.scaleHorz.Orientation = melteNor.UI.ScaleOrientation.Horizontal;
        this.scaleHorz.Size = new System.Drawing.Size(678, 24);
        this.scaleHorz.SmallMarkSize = 4;
        this.scaleHorz.SmallStep = 1;
        this.scaleHorz.TabIndex = 4;
        this.scaleHorz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DoRullerMouseDown);
        this.scaleHorz.DragEnter += new System.Windows.Forms.DragEventHandler(this.DoRuller_DragEnter);
        // 
        // rullerSourceBox1
        // 
        this.rullerSourceBox1.AllowDrop = true;
        this.rullerSourceBox1.Cursor = System.Windows.Forms.Cursors.PanSE;
        this.rullerSourceBox1.Location = new System.Drawing.Point(0, 0);
        this.rullerSourceBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.rullerSourceBox1.Name = "rullerSourceBox1";
        this.rullerSourceBox1.Size = new System.Drawing.Size(35, 25);
        this.rullerSourceBox1.TabIndex = 6;
        this.rullerSourceBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DoRullerMouseDown);
        this.rullerSourceBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.DoRuller_DragEnter);
        // 
        // surface
        // 
        this.surface.AllowDrop = true;
        this.surface.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                    | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.surface.BackColor = System.Drawing.Color.Gray;
        this.surface.Cursor = System.Windows.Forms.Cursors.Default;
        this.surface.Location = new System.Drawing.Point(32, 25);
        this.surface.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.surface.Mode = melteNor.HE2.PageEditMode.Select;
        this.surface.Name = "surface";
        this.surface.Origin = ((System.Drawing.PointF)(resources.GetObject("surface.Origin")));
        this.surface.Page = null;
        this.surface.SelectedGlyph = null;
        this.surface.Size = new System.Drawing.Size(642, 304);
        this.surface.TabIndex = 3;
        this.surface.Zoom = 1F;
        this.surface.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DoKeyUp);
        this.surface.SelectedChanged += new System.EventHandler(this.DoSelectedChanged);
        this.surface.ViewChanged += new System.EventHandler(this.SurfaceView_Changed);
        // 
        // GlyphBox
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.rullerSourceBox1);
        this.Controls.Add(this.scaleVert);
        this.Controls.Add(this.scaleHorz);
        this.Controls.Add(this.surface);
        this.Controls.Add(this.hScroll);
        this.Controls.Add(this.vScroll);
        this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.Name = "GlyphBox";
        this.Size = new System.Drawing.Size(735, 391);
        this.Resize += new System.EventHandler(this.DoSizeChanged);
        this.ResumeLayout(false);

    }

    public GlyphBox()
    {
        // Every property dereferences surface, so InitializeComponent has to run before any of
        // them is used.
        InitializeComponent();
    }

    /// <summary>
    /// Raised with this control as sender, so subscribers never see the inner surface.
    /// </summary>
    public event EventHandler SelectedChanged;

    /// <summary>
    /// Страница для редактирования
    /// </summary>
    
    public PrintPage Page
    {
        get {return surface.Page;}
        set {
            surface.Page = value;
            // With a null page both scroll bars end up disabled.
            UpdateScrollRange();
        }
    }

    /// <summary>
    /// Масштаб отображения
    /// </summary>
    
    public float Zoom
    {
        get {return surface.Zoom;}
        // Scroll bars and rulers follow a new zoom only through the surface's ViewChanged event,
        // not from this setter.
        set {surface.Zoom = value;}
    }

    /// <summary>
    /// Выбранный глифик
    /// </summary>
    
    public Glyph Selected
    {
        get {return surface.SelectedGlyph;}
        set {surface.SelectedGlyph = value;}
    }

    /// <summary>
    /// Режим редактирования
    /// </summary>
    
    public PageEditMode Mode
    {
        get {return surface.Mode;}
        set {surface.Mode = value; }
    }

    /// <summary>
    /// Положение курсора
    /// </summary>
    
    public PointF MousePos
    {get {return surface.MousePos;}}

    public ContextMenuStrip SurfaceMenu
    {
        get {return surface.ContextMenuStrip;}
        set {surface.ContextMenuStrip = value;}
    }

    /// <summary>
    /// Scroll values map 0..Maximum to a fraction of the surface bounds, e.g. 5000 of 10000 on a
    /// height of 800 from top 0 puts the origin at 400. The bar takes NewValue only after Scroll,
    /// so it is given it here first.
    /// </summary>
    private void DoScroll(object sender, ScrollEventArgs e)
    {
        ((ScrollBar)sender).Value = e.NewValue;
        RectangleF vb = surface.SurfaceBounds;
        // Both axes are recomputed on every scroll, so the bar that did not move keeps its current
        // fraction.
        float fy = (float)(vScroll.Value) / vScroll.Maximum;
        float fx = (float)(hScroll.Value) / hScroll.Maximum;
        float ny = vb.Top + fy * vb.Height;
        float nx = vb.Left + fx * vb.Width;
        surface.Origin = new PointF(nx, ny);
    }

    /// <summary>
    /// Scroll position and thumb size are fractions of the whole surface; a zero dimension is
    /// skipped to avoid dividing by zero.
    /// </summary>
    private void UpdateScrollRange()
    {
        if(Page != null) {
            RectangleF scr = surface.VisibleBounds;
            RectangleF clr = surface.SurfaceBounds;

            if(clr.Height > 0) {
                // E.g. surface top 0, height 800, visible top 200, height 400 gives sy 0.25 and py
                // 0.5, which SetScroll turns into value 2500 and thumb 5000.
                float sy = (scr.Top - clr.Top) / clr.Height;
                float py = scr.Height / clr.Height;
                SetScroll(vScroll, sy, py);
            }
            if(clr.Width > 0) {
                float sx = (scr.Left - clr.Left) / clr.Width;
                float px = scr.Width / clr.Width;
                SetScroll(hScroll, sx, px);
            }
        } else {
            // The rulers still get ranges from UpdateScales in this case.
            hScroll.Enabled = false;
            vScroll.Enabled = false;
        }
    }

    private void UpdateScales()
    {
        RectangleF scr = surface.VisibleBounds;
        scaleHorz.Range = new Range(scr.Left, scr.Right);
        scaleVert.Range = new Range(scr.Top, scr.Bottom);
    }

    /// <summary>
    /// The bar is disabled when the visible part covers the whole surface. The value is clamped so
    /// the thumb of size page stays inside Maximum.
    /// </summary>
    private void SetScroll(ScrollBar bar, float fvalue, float fpage)
    {
        // Truncated to int, e.g. fvalue 0.9 and fpage 0.2 give value 9000 and page 2000, later
        // clamped to 8000.
        int value = (int)(fvalue * bar.Maximum);
        int page = (int)(fpage * bar.Maximum);
        bar.Enabled = page < bar.Maximum;
        if(!bar.Enabled) return;
        if(value > bar.Maximum - page) value = bar.Maximum - page;
        // A visible area starting above or left of the surface bounds gives a negative value,
        // which is raised to Minimum.
        if(value < bar.Minimum) value = bar.Minimum;
        // Each property is assigned only when it differs, so an unchanged view does not touch the
        // bar.
        if(value != bar.Value) bar.Value = value;
        if(page != bar.LargeChange) bar.LargeChange = page;
    }

    private void SurfaceView_Changed(object sender, System.EventArgs e)
    {
        // The scroll bars and the rulers are both refreshed from the same VisibleBounds.
        UpdateScrollRange();
        UpdateScales();
    }

    /// <summary>
    /// Any ruler area starts a drag of a new ruler; the surface receives it through drag and drop.
    /// </summary>
    private void DoRullerMouseDown(object sender, MouseEventArgs e)
    {
        PrintRuller r = new PrintRuller();
        // The drag starts from this control, not from the ruler that was pressed, with Move as the
        // only allowed effect.
        DoDragDrop(r.GetData(), DragDropEffects.Move);
    }

    private void DoRuller_DragEnter(object sender, DragEventArgs e)
    {
        if(e.Data.GetDataPresent(PrintRuller.Format.Name))
            e.Effect = e.AllowedEffect;
    }

    private void DoKeyUp(object sender, KeyEventArgs e)
    {
        // Space toggles between scroll and normal modes; the action list is refreshed so menu and
        // toolbar states follow.
        if(e.KeyCode == Keys.Space)
        {
            Mode = Mode == PageEditMode.Hand ?
                PageEditMode.Select : PageEditMode.Hand;
            // The mode change affects the state of actions shown elsewhere, so the shared action
            // list is refreshed.
            melteNor.ActionList.Update();
        }
    }

    private void DoSelectedChanged(object sender, EventArgs e)
    {
        if(SelectedChanged != null)
            SelectedChanged(this, e);
    }

    /// <summary>
    /// Layout is recomputed by hand so the rulers, scrollbars and surface fill the client area
    /// without overlap.
    /// </summary>
    private void DoSizeChanged(object sender, EventArgs e)
    {
        // Only sizes change, plus the scroll bar positions; the surface and rulers keep their
        // designer locations. E.g. a 735x391 client area with a 24-high ruler and 21-wide bars
        // gives a vertical ruler 346 high and a surface 680 wide.
        scaleVert.Height = this.ClientSize.Height - scaleHorz.Height - hScroll.Height;
        scaleHorz.Width = this.ClientSize.Width - scaleVert.Width - vScroll.Width;
        hScroll.Top = this.ClientSize.Height - hScroll.Height;
        hScroll.Width = this.ClientSize.Width - vScroll.Width;
        vScroll.Left = this.ClientSize.Width - vScroll.Width;
        vScroll.Height = this.ClientSize.Height - hScroll.Height;
        surface.Width = this.ClientSize.Width - scaleVert.Width - vScroll.Width;
        surface.Height = this.ClientSize.Height - scaleHorz.Height - hScroll.Height;
    }
}

}
