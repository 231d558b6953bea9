/*
 * Draws a depth-based curve view with GDI+: background bands, grid lines, curve fills and lines,
 * user marks and ranges, and statistics tables. The Graphics and the surface both come from the
 * constructor, and every method shares them. The surface maps depth to y and value to x, and it
 * supplies the visible depth, client size, font, curves and ranges. Drawing options are read from
 * HEdit2.Options on each call, so the output follows the current settings. Each call paints over
 * what earlier calls left, and methods that change the transform reset it before they return.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using melteNor.HE2.Data;

namespace melteNor.HE2.UI
{
    public class CurveGraphics
    {
        /// <summary>
        /// Every draw call goes to this target, so a transform set by one method affects the others
        /// until it is reset.
        /// </summary>
        private Graphics g;
        /// <summary>
        /// Supplies Depth2Y and Value2X, the visible depth, client size, font, curves and ranges
        /// for every drawing method.
        /// </summary>
        private CurveViewSurface s;

        public void DrawUserMarks(UserMarks ms)
        {
            // A null collection draws nothing.
            if (ms == null)
                return;
            foreach (UserMark m in ms)
                DrawHorzUserMark(m);
        }

        public void DrawUserRanges(UserRanges ranges)
        {
            if (ranges == null)
                return;

            // Each user range is drawn with white text on its own color.
            foreach (UserRange ur in ranges)
                DrawRange(ur.Range, ur.Name, Color.White, ur.Color);
        }

        public void DrawCurveMarks(DepthMarks marks, Pen pen)
        {
            // Only marks inside the visible depth are drawn. Each gets a full-width line and a
            // right-aligned label centered on it over a white box.
            foreach (double m in marks.GetMarks(s.VisibleDepth))
            {
                int y = s.Depth2Y(m);
                String str = Str.ToString(m);

                DrawHorzLine(y, pen);
                DrawHorzText(y, str, s.Font, HAlign.Right, VAlign.Center, pen.Color, Color.White, true);
            }
        }

        public void DrawRange(Range range, String name, Color fr, Color bg)
        {
            // A null range draws nothing, and its statistics table is skipped too.
            if (range.IsNull)
                return;

            String mins = Str.ToString(range.Min, HEdit2.Options.View.RoundDepth) + "  " + name;
            String maxs = Str.ToString(range.Max, HEdit2.Options.View.RoundDepth);

            SizeF minSize = g.MeasureString(mins, s.Font);
            SizeF maxSize = g.MeasureString(maxs, s.Font);

            float xroot = 0;
            // Both tabs share the width of the wider label, and outer_x sticks out 5 pixels at the
            // edge touching the range line. For example, labels 40 and 32 wide give size_x 40 and
            // outer_x 45.
            float size_x = Math.Max(minSize.Width, maxSize.Width);
            float outer_x = size_x + 5;

            // The min tab hangs down from range.Min's line, and the max tab sits above range.Max's
            // line, so both labels stay inside the range.
            float ymin = s.Depth2Y(range.Min);
            float ysmin = ymin + minSize.Height;
            float ymax = s.Depth2Y(range.Max);
            float ysmax = ymax - maxSize.Height;

            // Top edge runs along ymin out to outer_x, then slants back to size_x at the label's
            // bottom.
            PointF[] polygon_min = new PointF[] {
					new PointF(xroot, ymin),
					new PointF(outer_x, ymin),
					new PointF(size_x, ysmin),
					new PointF(xroot, ysmin)
				};
            // Mirror of the min tab: the slant runs from size_x at the label top out to outer_x on
            // ymax.
            PointF[] polygon_max = new PointF[] {
					new PointF(xroot, ysmax),
					new PointF(size_x, ysmax),
					new PointF(outer_x, ymax),
					new PointF(xroot, ymax)
				};

            Brush ftb = new SolidBrush(fr);
            Brush bgb = new SolidBrush(bg);
            g.FillPolygon(bgb, polygon_min);
            g.FillPolygon(bgb, polygon_max);
            g.DrawString(mins, s.Font, ftb, xroot, ymin);
            g.DrawString(maxs, s.Font, ftb, xroot, ysmax);
            ftb.Dispose();
            bgb.Dispose();

            // Рисуем статистику
            Color bg2 = ColorMix(Color.White, bg, HEdit2.Options.View.RangeBrightness);
            // The table background is white blended toward bg by RangeBrightness, the same formula
            // DrawBackground uses to tint range bands.
            DrawStatistics(range, bg2);
        }

        enum HAlign { Left, Center, Right };
        enum VAlign { Top, Center, Bottom };

        private void DrawHorzText(int y, String text, Font font, HAlign halign, VAlign valign, Color fr, Color bg, bool fill)
        {
            RectangleF r = new RectangleF();
            r.Size = g.MeasureString(text, font);

            // Only Right gets special handling; Left and Center both put the text at x 0.
            if (HAlign.Right == halign)
                r.X = s.ClientSize.Width - r.Width;
            else
                r.X = 0;

            // y is the anchor. Bottom puts the text above it, and Center straddles it: height 14
            // at y 100 gives a top of 93. Top and the default start the text at y.
            switch (valign)
            {
                case VAlign.Bottom:
                    r.Y = y - r.Size.Height;
                    break;
                case VAlign.Center:
                    r.Y = y - r.Size.Height / 2;
                    break;
                default:
                    r.Y = y;
                    break;
            }

            // The box is painted before the text so lines underneath do not cross the label.
            if (fill)
                using (Brush bgb = new SolidBrush(bg))
                    g.FillRectangle(bgb, r);

            using (Brush ftb = new SolidBrush(fr))
                g.DrawString(text, font, ftb, r.Location);
        }

        /// <summary>
        /// Moves the origin to the mark's depth, so the line and flag are drawn around local y 0.
        /// ResetTransform then sets identity, which also drops any transform set before the call.
        /// </summary>
        public void DrawHorzUserMark(UserMark m)
        {
            int y = s.Depth2Y(m.Value);

            g.TranslateTransform(0, y);
            using (Pen pen = new Pen(m.Color, 2))
                DrawHorzLine(0, pen);
            DrawMarkFlag(m, HEdit2.Options.View.RoundDepth);
            g.ResetTransform();
        }

        public void DrawVertUserMark(UserMark m, Curve crv)
        {
            // The value is mapped through this curve's own value range, not a shared scale.
            int x = s.Value2X((float)m.Value, crv.ValueRange);
            int y = s.ClientSize.Height;

            // With the origin on the bottom edge and a -90 degree rotation, the local x axis
            // points up the screen, so the horizontal line and flag run upward.
            g.TranslateTransform(x, y);
            g.RotateTransform(-90);
            using (Pen pen = new Pen(m.Color, 2))
                DrawHorzLine(0, pen);
            DrawMarkFlag(m, HEdit2.Options.View.RoundValue);
            g.ResetTransform();
        }

        /// <summary>
        /// Draws an arrow-shaped flag centered on local y 0: a tip at x 5, a box from x 10 to 10
        /// plus the text width, and a second tip 5 beyond that. Text 60 wide puts the points at x
        /// 5, 10, 70 and 75.
        /// </summary>
        public void DrawMarkFlag(UserMark m, int precision)
        {
            String str =
                Str.ToString(m.Value, precision) + " " + m.Name;

            SizeF size = g.MeasureString(str, s.Font);

            float x1 = 5;
            float x2 = 10;
            float x3 = x2 + size.Width;
            float x4 = x3 + 5;

            float y1 = -size.Height / 2;
            float y2 = size.Height / 2;

            PointF[] points = new PointF[] {
					new PointF(x1, 0),
					new PointF(x2, y1),
					new PointF(x3, y1),
					new PointF(x4, 0),
					new PointF(x3, y2),
					new PointF(x2, y2)
				};
            using (Brush bgb = new SolidBrush(m.Color))
                g.FillPolygon(bgb, points);
            using (Brush ftb = new SolidBrush(Color.White))
                g.DrawString(str, s.Font, ftb, x2, y1);
        }

        public CurveGraphics(Graphics graphics, CurveViewSurface surface)
        {
            g = graphics;
            s = surface;
        }

        public CurveViewSurface Surface
        {
            get { return s; }
        }



        public Graphics Graphics
        {
            get { return g; }
        }

        public void DrawCurves(Curve[] curves, Curve active_curve, Range active_depth)
        {
            // Every fill is painted in a first pass, before any line, so a later curve's fill
            // cannot cover an earlier curve's line.
            foreach (Curve c in curves)
            {
                //
                // При необходимости рисуем заливку кривой
                //
                if (HEdit2.Options.View.CurveFill)
                {
                    c.Update();
                    DrawCurveFill(c, c.ValueRange);
                }
            }

            // Рисуем ноль
            foreach (Curve c in curves)
            {
                Range values = c.ValueRange;

                //
                // Рисуем линию, проходящую через ноль
                //
                if (HEdit2.Options.View.CurveZeroValue)
                {
                    // The zero line is tinted halfway between the pen color and white, at value 0
                    // mapped through this curve's range. An off-screen x is skipped by
                    // DrawVertLine.
                    Pen zero = new Pen(Draw.GetAvgColor(c.Pen.Color, Color.White));
                    DrawVertLine(
                        Surface.Value2X(0, values),
                        zero
                        );
                    zero.Dispose();
                }

                if (HEdit2.Options.View.CurveValueNet)
                {
                    Pen net = new Pen(c.Pen.Color);
                    net.DashStyle = DashStyle.DashDot;
                    DrawVertNet(c.ValueRange, net);
                    net.Dispose();
                }

                Range depth = Surface.VisibleDepth;

                // The active curve is split into three parts when its highlight range meets the
                // view: above, inside and below active_depth. The middle part is drawn at double
                // pen width.
                if (c == active_curve && active_depth.IsIntersect(depth))
                {
                    Pen bp = new Pen(c.Pen.Color, c.Pen.Width * 2);
                    DrawCurveSegment(c.Data, new Range(depth.Min, active_depth.Min), values, c.Pen);
                    DrawCurveSegment(c.Data, active_depth, values, bp);
                    DrawCurveSegment(c.Data, new Range(active_depth.Max, depth.Max), values, c.Pen);
                    bp.Dispose();
                }
                else
                    DrawCurveSegment(c.Data, Surface.VisibleDepth, values, c.Pen);

                foreach (UserMark m in c.ValueMarks)
                    DrawVertUserMark(m, c);
            }
        }

        // Рисуем участок кривой
        public void DrawCurveSegment(CurveData crv, Range depth, Range values, Pen pen)
        {
            List<Point> points = new List<Point>();
            // empty only keeps a run of consecutive NaN values from flushing more than once.
            bool empty = true;

            foreach (double d in crv.GetDepths(depth))
            {
                float v = crv.GetValue(d);
                // A NaN value ends the current run, so a gap in the data breaks the line instead
                // of being bridged.
                if (float.IsNaN(v))
                {
                    if (!empty)
                    {
                        FlushCurveSegment(points, pen);
                        empty = true;
                    }
                }
                else
                {
                    points.Add(new Point(s.Value2X(v, values), s.Depth2Y(d)));
                    empty = false;
                }
            }

            // Draws the last run; an empty list draws nothing.
            FlushCurveSegment(points, pen);

            // Depth marks are drawn on each call, in the curve color with a 1-pixel dotted pen.
            if (crv.Marks != null && HEdit2.Options.View.DepthMarkValues)
            {
                Pen p2 = new Pen(pen.Color, 1);
                p2.DashStyle = DashStyle.Dot;

                DrawCurveMarks(crv.Marks, p2);
                p2.Dispose();
            }
        }

        /// <summary>
        /// Polygon points hold value in X and depth in Y. Scanning stops at the first valid polygon
        /// starting deeper than the visible range and skips polygons ending above it, which relies
        /// on polygons coming in ascending depth order.
        /// </summary>
        public void DrawCurveFill(Curve crv, Range values)
        {
            foreach (CurvePolygon pol in crv.Fill.Polygons)
            {
                if (!pol.IsValid)
                    continue;

                PointF firstPoint = pol.Points[0];
                if (firstPoint.Y > s.VisibleDepth.Max)
                    break;
                PointF lastPoint = pol.Points[pol.Points.Count - 1];
                if (lastPoint.Y < s.VisibleDepth.Min)
                    continue;


                // Pure white polygons are left unfilled but still get the vertical line below.
                if (pol.Color != Color.FromArgb(0xFF, 0xFF, 0xFF))
                {
                    List<Point> points = new List<Point>();
                    points.Capacity = pol.Points.Count;
                    foreach (PointF pt in pol.Points)
                    {
                        points.Add(new Point(s.Value2X(pt.X, values), s.Depth2Y(pt.Y)));
                    }
                    using (Brush b = new SolidBrush(pol.Color))
                        g.FillPolygon(b, points.ToArray());
                }

                // The vertical line sits at the fill's reference value and spans the polygon's
                // first to last depth.
                Point top = new Point(s.Value2X(crv.Fill.Value, values), s.Depth2Y(pol.Points[0].Y));
                Point bot = new Point(s.Value2X(crv.Fill.Value, values), s.Depth2Y(pol.Points[pol.Points.Count - 1].Y));

                using (Pen pen = new Pen(crv.Pen.Color, 1))
                    g.DrawLine(pen, top, bot);
            }
        }

        /// <summary>
        /// DrawCurve with tension 0 joins points with straight segments. A single point draws no
        /// line but can still get a 3x3 marker. Clearing the list lets the caller start the next
        /// run with it.
        /// </summary>
        private void FlushCurveSegment(List<Point> points, Pen pen)
        {
            if (points.Count > 1)
                g.DrawCurve(pen, points.ToArray(), 0f);

            if (HEdit2.Options.View.CurvePoints)
            {
                foreach (Point pt in points)
                {
                    g.DrawRectangle(pen, pt.X - 1, pt.Y - 1, 3, 3);
                }
            }
            points.Clear();
        }

        public void DrawVertLine(int x, Pen pen)
        {
            // An x outside the client width is skipped; the edges 0 and Width still draw.
            if (x < 0 || x > s.ClientSize.Width)
                return;

            g.DrawLine(pen, x, 0, x, s.ClientSize.Height);
        }

        public void DrawHorzLine(int y, Pen pen)
        {
            if (y < 0 || y > s.ClientSize.Height)
                return;
            g.DrawLine(pen, 0, y, s.ClientSize.Width, y);
        }

        /// <summary>
        /// Returns a new Pen that the caller must dispose.
        /// </summary>
        public Pen BoldPen(Pen p)
        {
            return new Pen(p.Color, p.Width * 2);
        }

        /// <summary>
        /// Blends each channel linearly: k 0 gives cl1 and k 1 gives cl2. White blended with a red
        /// channel of 0 at k 0.3 gives 178.5, truncated to 178. Alpha is dropped, so the result is
        /// opaque. A k outside 0..1 can push a channel out of 0..255, and FromArgb rejects that
        /// with ArgumentException.
        /// </summary>
        public Color ColorMix(Color cl1, Color cl2, float k)
        {
            return
                Color.FromArgb(
                    (int)Lerp(cl1.R, cl2.R, k),
                    (int)Lerp(cl1.G, cl2.G, k),
                    (int)Lerp(cl1.B, cl2.B, k));
        }

        private float Lerp(float v1, float v2, float k)
        {
            return v1 + (v2 - v1) * k;
        }

        public void DrawStats()
        {
            // Overlays appear only on an extended surface with an open document: the selected
            // depth as a black-on-white tab, RMS info, and combined statistics.
            if (!Surface.Extended)
                return;

            if (HEdit2.Document != null)
            {

                DrawRange(HEdit2.Selected.Depth, "", Color.Black, Color.White);
                DrawRMSInfo();
                DrawStatistics(s.Ranges);
            }
        }


        public void DrawStatistics(UserRanges urs)
        {
            if (!HEdit2.Options.View.Stat.Common)
                return;

            // A single range is already covered by its own table, so the combined table needs at
            // least two. It is drawn 5 pixels from the top.
            if (urs.Count <= 1)
                return;

            List<Range> list = new List<Range>();
            foreach (UserRange ur in urs)
            {
                list.Add(ur.Range);
            }
            DrawStatistics(list, "Общее", Color.White, 5);
        }

        public void DrawStatistics(Range range, Color bg)
        {
            List<Range> list = new List<Range>();
            list.Add(range);

            // Places the table just below the range's start line, offset by the margin.
            int y = s.Depth2Y(range.Min) + InfoTable.Margin;

            DrawStatistics(list, range.ToString(), bg, y);
        }

        public void DrawStatistics(List<Range> ranges, String name, Color bg, int y)
        {
            // An empty range list or hidden statistics draw nothing.
            if (ranges.Count == 0)
                return;

            ViewOptions.Statistics so = HEdit2.Options.View.Stat;

            if (!so.Visible)
                return;

            InfoTable table = new InfoTable(g, s.Font);

            InfoRow hr = table.AddRow(Color.Black);
            hr.AddCol(name);

            // The header and each curve row test the same flags in the same order, so the columns
            // line up.
            if (so.Min)
                hr.AddCol("MIN");
            if (so.Max)
                hr.AddCol("MAX");
            if (so.Avg)
                hr.AddCol("Mx");
            if (so.Mediana)
                hr.AddCol("MED");
            if (so.Mod)
                hr.AddCol("MOD");
            if (so.AvgSquare)
                hr.AddCol("σ");

            foreach (Curve c in this.s.Curves)
            {
                // Statistics are computed over all the given ranges together.
                Stat.CurveStats st = new Stat.CurveStats(c.Data, ranges);

                // The row color is the curve color mixed halfway toward black.
                InfoRow cr = table.AddRow(ColorMix(c.Color, Color.Black, 0.5f));
                cr.AddCol(c.Name);

                if (so.Min)
                    cr.AddCol(st.Min);
                if (so.Max)
                    cr.AddCol(st.Max);
                if (so.Avg)
                    cr.AddCol(st.Avg);
                if (so.Mediana)
                    cr.AddCol(st.Mediana);
                if (so.Mod)
                    cr.AddCol(st.Mod.ToString());
                if (so.AvgSquare)
                    cr.AddCol(st.AvgSquare);
            }

            // Right-aligned, one margin from the edge.
            int x = s.ClientSize.Width - (int)table.Width - InfoTable.Margin;
            table.Draw(x, y, bg);
        }

        public void DrawRMSInfo()
        {
            // Shown only when exactly two curves share a name and at least one of them is edited.
            // It is drawn as one row per error calculator in the bottom-right corner.
            if (s.Curves.Length != 2)
                return;

            Curve c1 = s.Curves[0];
            Curve c2 = s.Curves[1];

            if (c1.Name != c2.Name)
                return;

            if (c1.Status != CurveStatus.Edited && c2.Status != CurveStatus.Edited)
                return;

            InfoTable table = new InfoTable(g, s.Font);

            foreach (Error.ErrorCalc ec in HEdit2.Options.RMS.GetErrorCalculators(c1, c2))
            {
                InfoRow row = table.AddRow(ColorMix(c1.Color, Color.Black, 0.7f));
                row.AddCol(ec.ToString()); 
            }

            table.Draw(s.ClientSize.Width - table.Width - InfoTable.Margin, s.ClientSize.Height - table.Height - InfoTable.Margin, Color.White);
        }

        public void DrawBackground()
        {
            if (Surface.Extended)
            {
                // On an extended surface, the base is white over the visible depth, with the
                // selection and each document range added in their own colors. Each resulting band
                // is then tinted from white by RangeBrightness.
                ColorRanges cr = new ColorRanges(Surface.VisibleDepth, Color.White);
                cr.Add(HEdit2.Selected.Depth, Color.Black);
                foreach (UserRange ur in HEdit2.Document.Ranges)
                    cr.Add(ur.Range, ur.Color);
                foreach (ColorRange r in cr.GetRanges())
                    FillBackGroundRange(r.Range, ColorMix(Color.White, r.Color, HEdit2.Options.View.RangeBrightness));
            }
            else
                FillBackGroundRange(Surface.VisibleDepth, Color.White);
        }

        public void FillBackGroundRange(Range depth, Color color)
        {
            int ymin = s.Depth2Y(depth.Min);
            int ymax = s.Depth2Y(depth.Max);
            // The band spans the full client width between the two mapped depths.
            Rectangle r = new Rectangle(0, ymin, s.ClientSize.Width, ymax - ymin);
            using (Brush b = new SolidBrush(color))
                g.FillRectangle(b, r);
        }

        public void DrawLines()
        {
            Pen pen = new Pen(Color.Black);
            pen.DashStyle = DashStyle.Dash;

            // The depth grid takes precedence, so the zero-depth line is drawn only when the grid
            // is off.
            if (HEdit2.Options.View.CurveDepthNet)
            {
                DrawHorzNet(Surface.VisibleDepth, pen);
            }
            else
            {
                if (HEdit2.Options.View.CurveZeroDepth)
                {
                    DrawHorzLine(Surface.Depth2Y(0), pen);
                }
            }
            pen.Dispose();
        }

        public void DrawHorzNet(Range range, Pen pen)
        {
            // Lines start at range.Min passed through Flt.RoundTo with the step and go on while
            // below Max. DrawHorzLine drops the off-screen ones.
            double net_step = GetNetStep((float)range.Size);
            double depth = Flt.RoundTo(range.Min, net_step);

            while (depth < range.Max)
            {
                int y = s.Depth2Y(depth);
                DrawHorzLine(y, pen);
                depth += net_step;
            }
        }


        public void DrawVertNet(Range range, Pen pen)
        {
            // Value grid lines are mapped through the same range they step across.
            float net_step = GetNetStep((float)range.Size);
            float value = Flt.RoundTo((float)range.Min, net_step);

            while (value < range.Max)
            {
                int x = s.Value2X(value, range);
                DrawVertLine(x, pen);
                value += net_step;
            }
        }

        private float GetNetStep(float size)
        {
            // Raises size/5 to the next value in the list strictly above it, aiming at about five
            // lines. Size 37 gives 7.4 and a step of 10. Size 3 gives 0.6 and a step of 1. Size 50
            // gives exactly 10 and a step of 20. A size of 25000 or more gives 10000.
            float net_step = size / 5;
            if (net_step < 1)
                net_step = 1;
            else if (net_step < 2)
                net_step = 2;
            else if (net_step < 5)
                net_step = 5;
            else if (net_step < 10)
                net_step = 10;
            else if (net_step < 20)
                net_step = 20;
            else if (net_step < 50)
                net_step = 50;
            else if (net_step < 100)
                net_step = 100;
            else if (net_step < 200)
                net_step = 200;
            else if (net_step < 500)
                net_step = 500;
            else if (net_step < 1000)
                net_step = 1000;
            else if (net_step < 2000)
                net_step = 2000;
            else if (net_step < 5000)
                net_step = 5000;
            else
                net_step = 10000;
            return net_step;
        }
    }
}
