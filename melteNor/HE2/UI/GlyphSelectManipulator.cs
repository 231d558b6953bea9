/*
 * Lets the user select, drag, resize, nudge and delete glyphs and rulers on a page drawn on a
 * GlyphSurface, and drop new rulers onto it. Register hooks the surface's paint, mouse, key and
 * drag events, and UnRegister removes them. A mouse-down picks a glyph or ruler and, for a glyph,
 * opens an undo step and records its bounds. Mouse-moves then shift or stretch the pick by the
 * cursor delta in page units, and mouse-up snaps it and commits the undo step only if the bounds
 * changed. Selection changes notify the surface and trigger a repaint, which highlights the
 * selected items.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using melteNor;
using melteNor.HE2.Print;

namespace melteNor.HE2.UI {
    public class GlyphSelectManipulator : GlyphManipulatorBase {

        /// <summary>
        /// Backing field for SelectedGlyph; assign through the property so the surface hears of the
        /// change.
        /// </summary>
        private Glyph _selectedglyph;
        /// <summary>
        /// Glyph bounds captured at mouse-down; mouse-up compares the snapped bounds with these to
        /// decide whether to commit the undo step.
        /// </summary>
        private RectangleF SelectedBounds;

        public Glyph SelectedGlyph {
            get { return _selectedglyph; }
            set {
                // Skipping an unchanged value avoids a redundant selection notification and
                // repaint.
                if (_selectedglyph == value)
                    return;
                _selectedglyph = value;
                Surface.OnSelectedChanged();
                Surface.Invalidate();
            }
        }

        private PrintRuller _selectedruller;

        public PrintRuller SelectedRuller {
            get { return _selectedruller; }
            set {
                if (_selectedruller == value)
                    return;
                _selectedruller = value;
                Surface.OnSelectedChanged();
                Surface.Invalidate();
            }
        }

        /// <summary>
        /// The base call runs first so that Surface is set before any handler is attached to it.
        /// </summary>
        public override void Register(GlyphSurface surface) {
            base.Register(surface);
            this.Surface.Paint += new PaintEventHandler(DoPaint);
            this.Surface.MouseDown += new MouseEventHandler(DoMouseDown);
            this.Surface.MouseMove += new MouseEventHandler(DoMouseMove);
            this.Surface.MouseUp += new MouseEventHandler(DoMouseUp);
            this.Surface.KeyDown += new KeyEventHandler(DoKeyDown);
            this.Surface.DragEnter += new DragEventHandler(DoDragEnter);
            this.Surface.DragDrop += new DragEventHandler(DoDragDrop);
            this.Surface.MouseLeave += new EventHandler(DoMouseLeave);
            this.Surface.Cursor = Cursors.Default;
        }

        public override void UnRegister() {
            // The selection is cleared while still registered, so the surface gets its change
            // notification and repaint.
            SelectedGlyph = null;
            // Removal with a new delegate works because delegates compare equal when their target
            // and method match.
            this.Surface.Paint -= new PaintEventHandler(DoPaint);
            this.Surface.MouseDown -= new MouseEventHandler(DoMouseDown);
            this.Surface.MouseMove -= new MouseEventHandler(DoMouseMove);
            this.Surface.MouseUp -= new MouseEventHandler(DoMouseUp);
            this.Surface.KeyDown -= new KeyEventHandler(DoKeyDown);
            this.Surface.DragEnter -= new DragEventHandler(DoDragEnter);
            this.Surface.DragDrop -= new DragEventHandler(DoDragDrop);
            this.Surface.MouseLeave -= new EventHandler(DoMouseLeave);
            base.UnRegister();
        }

        /// <summary>
        /// Paints the page white, then renders its glyphs and rulers with the current selection
        /// passed in as the hovered items.
        /// </summary>
        private void DoPaint(object sender, PaintEventArgs e) {
            if (this.Page == null)
                return;
            Surface.BeginPaint(e.Graphics);
            e.Graphics.FillRectangle(Brushes.White, Page.Bounds);
            PrintRenderer r = new PrintRenderer(e.Graphics);
            r.HoveredGlyph = this.SelectedGlyph;
            r.HoveredRuller = this.SelectedRuller;
            r.Visit(Page);
            r.DrawRullers(Page);
            if (HEdit2.Options.View.PageBreaks)
                r.DrawPageBounds(Page, Color.LightGray);
        }

        /// <summary>
        /// Last cursor position in page units; each mouse-move adds the difference from it to the
        /// selected item, then updates it.
        /// </summary>
        private PointF LastPoint = new PointF(-1, -1);
        private GlyphPicker picker = new GlyphPicker();

        private void DoMouseDown(object sender, MouseEventArgs e) {
            if (this.Page == null)
                return;
            PointF p = Surface.Px2Mm(e.Location);
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right) {
                // Both buttons select, so a right click also picks the item under the cursor.
                picker.Pick(p, Page);
                this.SelectedGlyph = picker.SelectedGlyph;
                this.SelectedRuller = picker.SelectedRuller;
                if (this.SelectedGlyph != null) {
                    // The undo snapshot is taken before any drag changes the glyph; DoMouseUp
                    // commits it.
                    HEdit2.Undo.CreateFullUndo("Перемещение объекта");
                    this.SelectedBounds = this.SelectedGlyph.Bounds;
                }
            }
            LastPoint = p;
        }

        /// <summary>
        /// With the left button down this drags the selection; with it up it only re-picks so the
        /// cursor reflects what lies under it.
        /// </summary>
        private void DoMouseMove(object sender, MouseEventArgs e) {
            if (this.Page == null)
                return;
            PointF p = Surface.Px2Mm(e.Location);
            if (e.Button == MouseButtons.Left) {
                if (this.SelectedRuller != null) {
                    // Dragging past the left or top edge of the control takes the ruler off the
                    // page and starts a drag-and-drop carrying its data.
                    if (e.X < 0 || e.Y < 0) {
                        PrintRuller r = this.SelectedRuller;
                        this.SelectedRuller = null;
                        this.Page.Rullers.Remove(r);
                        Surface.DoDragDrop(r.GetData(), DragDropEffects.Move);
                    } else {
                        // The picker's flags limit movement to an axis; e.g. a cursor going from X
                        // 10.0 to 12.5 with only CanMoveHorz set moves the ruler 2.5 right.
                        PointF pp = SelectedRuller.Position;
                        if (picker.CanMoveHorz)
                            pp.X += (p.X - LastPoint.X);
                        if (picker.CanMoveVert)
                            pp.Y += (p.Y - LastPoint.Y);
                        this.SelectedRuller.Position = pp;
                        Surface.Invalidate();
                    }
                } else if (this.SelectedGlyph != null) {
                    // Move flags shift the origin and size flags grow the width or height, so the
                    // picked handle decides whether the glyph moves or resizes.
                    RectangleF bb = this.SelectedGlyph.Bounds;
                    if (picker.CanMoveHorz)
                        bb.X += (p.X - LastPoint.X);
                    if (picker.CanMoveVert)
                        bb.Y += (p.Y - LastPoint.Y);
                    if (picker.CanSizeHorz)
                        bb.Width += (p.X - LastPoint.X);
                    if (picker.CanSizeVert)
                        bb.Height += (p.Y - LastPoint.Y);
                    this.SelectedGlyph.Bounds = bb;
                    Surface.Invalidate();
                }
            } else {
                picker.Pick(p, Page);
                this.Surface.Cursor = picker.Cursor;
            }
            LastPoint = p;
        }

        private void DoMouseUp(object sender, MouseEventArgs e) {
            if (this.Page == null)
                return;
            if (this.SelectedGlyph != null) {
                RectangleF rr = this.SelectedGlyph.Bounds;
                // Every coordinate and size is passed through Flt.RoundTo with Snap before the
                // comparison below.
                rr.X = Flt.RoundTo(rr.X, Snap);
                rr.Y = Flt.RoundTo(rr.Y, Snap);
                rr.Width = Flt.RoundTo(rr.Width, Snap);
                rr.Height = Flt.RoundTo(rr.Height, Snap);
                this.SelectedGlyph.Bounds = rr;
                // A click without movement leaves the bounds as recorded, so nothing is saved or
                // committed.
                if (this.SelectedGlyph.Bounds != this.SelectedBounds) {
                    this.SelectedGlyph.SaveDefaults();
                    HEdit2.Undo.Commit();
                }
                Surface.Invalidate();
            }
            if (this.SelectedRuller != null) {
                PointF pp = SelectedRuller.Position;
                // Rulers are rounded to whole units and have no undo step.
                pp.X = (float)Math.Round(pp.X);
                pp.Y = (float)Math.Round(pp.Y);
                this.SelectedRuller.Position = pp;
                Surface.Invalidate();
            }
        }

        private const float Snap = .5F;

        private void DoDragEnter(object sender, DragEventArgs e) {
            // Only data with the ruler format is accepted, and only while a page is shown.
            if (IsRuller(e.Data)) {
                if (this.Page != null)
                    e.Effect = e.AllowedEffect;
            }
        }

        private void DoDragDrop(object sender, DragEventArgs e) {
            if (this.Page == null)
                return;
            if (IsRuller(e.Data)) {
                // Drop coordinates come in screen pixels, so they are turned into client pixels
                // and then into page units.
                Point p = Surface.PointToClient(new Point(e.X, e.Y));
                PointF pp = Surface.Px2Mm(p);
                PrintRuller r = new PrintRuller(pp);
                this.SelectedRuller = r;
                Page.Rullers.Add(r);
                Surface.Invalidate();
                return;
            }
        }

        private void DoMouseLeave(object sender, EventArgs e) {
        }

        private void DoKeyDown(object sender, KeyEventArgs e) {
            switch (e.KeyCode) {
                case Keys.Up: MoveItem(this.SelectedGlyph, 0, -1); break;
                case Keys.Down: MoveItem(this.SelectedGlyph, 0, +1); break;
                case Keys.Left: MoveItem(this.SelectedGlyph, -1, 0); break;
                case Keys.Right: MoveItem(this.SelectedGlyph, +1, 0); break;
                case Keys.Delete: ActionList.Execute("Page.Item.Remove"); break;
            }
        }

        /// <summary>
        /// Moves a glyph one unit per key press and rounds the result, e.g. an X of 10.3 moved
        /// right becomes 11.3 and rounds to 11.
        /// </summary>
        private void MoveItem(Glyph glyph, float x, float y) {
            if (glyph == null)
                return;
            HEdit2.Undo.CreateFullUndo("Перемещение объекта");
            RectangleF b = glyph.Bounds;
            RectangleF bn = b;
            bn.X = (float)Math.Round(bn.X + x);
            bn.Y = (float)Math.Round(bn.Y + y);
            glyph.Bounds = bn;
            // The undo step is committed only if rounding left the bounds changed.
            if (b != glyph.Bounds)
                HEdit2.Undo.Commit();
            Surface.Invalidate();
        }

        private bool IsRuller(IDataObject data) {
            // A data object counts as a ruler when it carries data in PrintRuller's clipboard
            // format.
            return data.GetDataPresent(PrintRuller.Format.Name);
        }
    }

}
