/*
 * Pans a ViewSurface by dragging. It subscribes to the surface's mouse events and remembers the
 * press position and the visible depth range. On each move with the left button held, it shifts
 * that saved range by the depth difference between the press point and the pointer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace melteNor.HE2.UI
{
    /// <summary>
    /// Инструмент 'Перемещение'(внутренний)
    /// </summary>
    class SurfaceHand
    {
        ViewSurface _surface;
        Point _firstpos = new Point(-1, -1);
        Range _firstrange = Range.Null;

        public SurfaceHand(ViewSurface s)
        {
            _surface = s;
            s.Cursor = Cursors.Hand;
            s.MouseDown += new MouseEventHandler(OnMouseDown);
            s.MouseMove += new MouseEventHandler(OnMouseMove);
            s.MouseUp += new MouseEventHandler(OnMouseUp);
        }
        void OnMouseDown(object sender, MouseEventArgs e)
        {
            _firstpos = e.Location;
            _firstrange = _surface.VisibleDepth;
        }
        void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left & !_firstrange.IsNull)
            {
                double firstdepth = _surface.Y2Depth(_firstpos.Y);
                double thisdepth = _surface.Y2Depth(e.Y);
                // The offset is always applied to the range saved at press time, so moves never
                // accumulate. For example, press at depth 50 and pointer now at depth 48 give dd
                // 2, so the view becomes the saved range plus 2.
                double dd = firstdepth - thisdepth;
                _surface.VisibleDepth = _firstrange + dd;
            }
        }
        void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Clearing the saved range stops further moves from panning until the next press.
            _firstpos = new Point(-1, -1);
            _firstrange = Range.Null;
        }
    }
}
