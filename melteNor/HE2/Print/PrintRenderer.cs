/*
 * Draws a print page's glyph tree onto an IRenderDevice, which is either passed in or wrapped
 * around a Graphics. For each glyph it draws that glyph's own part and then calls the base visit.
 * VisitGlyph moves the device origin to the glyph's location for the base visit and moves it back
 * afterwards. The glyph in HoveredGlyph gets a red border, or a pen one unit wider if it is a
 * curve. HoveredRuller is drawn black instead of light gray.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using melteNor.HE2.Data;

namespace melteNor.HE2.Print {
	public class PrintRenderer : GlyphVisitor {
		private IRenderDevice render;
		public Glyph HoveredGlyph = null;
		public PrintRuller HoveredRuller = null;

		public PrintRenderer(IRenderDevice pdev) {
			render = pdev;
		}

		public PrintRenderer(Graphics g) { 
			render = new GraphicsRenderDevice(g);
		}

		/// <summary>
		/// The shift is undone after the base visit, so the next glyph starts from the same origin.
		/// </summary>
		public override void VisitGlyph(Glyph glyph) {
			PointF p = glyph.Bounds.Location;
			render.Translate(p.X, p.Y);
			base.VisitGlyph(glyph);
			render.Translate(-p.X, -p.Y);
		}

		public override void VisitPage(PrintPage page) {
			DrawBorder(page, true);
			base.VisitPage(page);
		}

		public override void VisitText(PrintTextBox text) {
			DrawBorder(text, text.Border);
			render.DrawString(text.VisibleText, text.Font, text.Pen.Color, text.Bounds, text.Format);
			base.VisitText(text);
		}

		public override void VisitHead(PrintHead head) {
			DrawBorder(head, true);
			base.VisitHead(head);
		}

		public override void VisitCurves(PrintCurveList curves) {
			DrawBorder(curves, true);

			RectangleF r = curves.Bounds;
			Color color = curves.HorzLines.Pen.Color;
			StringFormat format = new StringFormat();

			// рисуем горизонтальные линии сетки
			format.LineAlignment = StringAlignment.Center;
			// Gridlines start at the step multiple nearest Range.Min. For example, Min 1003 and
			// step 10 start at 1000. Lines closer than 1 to either end are skipped, and the Min
			// and Max labels are drawn there instead.
			for (double d = Math.Round(curves.Range.Min / curves.HorzLines.Step) * curves.HorzLines.Step;
				d < curves.Range.Max; d += curves.HorzLines.Step) {
				if (d < curves.Range.Min + 1 || d > curves.Range.Max - 1) continue;
				float y = r.Top + curves.Depth2Mm(d);

				string t = Str.ToString(d);
				SizeF size = Draw.GetTextSizeMm(t, curves.Font);
				// Each label is centred on its line at the left edge. The line begins after the
				// label's measured width, so the two do not overlap.
				render.DrawString(t, curves.Font, color, r.Left, y, format);
				render.DrawLine(curves.HorzLines.Pen, r.Left + size.Width, y, r.Right, y);
			}

			// рисуем верхнюю и нижнюю границы
			format.LineAlignment = StringAlignment.Near;
			render.DrawString(Str.ToString(curves.Range.Min), curves.Font, color, r.Left, r.Top, format);
			format.LineAlignment = StringAlignment.Far;
			// Only the bottom label is rounded, to 2 decimals.
			render.DrawString(Str.ToString(Math.Round(curves.Range.Max, 2)), curves.Font, color, r.Left, r.Bottom, format);
			format.Dispose();

			// рисуем вертикальные линии сетки
			DrawVertLines(curves, curves.VertLines.Pen, curves.LeftMargin, curves.VertLines.Step);

			// рисуем заливку каждой кривой
			if (curves.ShowFill) {
				// Fills are drawn before base.VisitCurves, so they lie under the curve lines. The
				// origin is moved to the list's location because DrawCurveFill uses only list and
				// curve offsets. Only PrintCurve children are filled.
				PointF p = curves.Bounds.Location;
				render.Translate(p.X, p.Y);
				foreach (Glyph g in curves.GetChilds()) {
					PrintCurve curve = g as PrintCurve;
					if (curve != null) {
						PrintCurveList list = curve.ParentList;
						Range range = curve.VisibleRange & list.Range;
						DrawCurveFill(curve, range);
					}
				}
				render.Translate(-p.X, -p.Y);
			}

			base.VisitCurves(curves);
		}

		/// <summary>
		/// A line at start is drawn only when start &gt; 0.9. Further lines follow every step until
		/// 1 short of the right edge. Requiring step &gt; 0.9 also keeps a zero or negative step
		/// from looping forever. For example, Left 0, start 10, step 20 and Right 60 give lines at
		/// 10, 30 and 50.
		/// </summary>
		private void DrawVertLines(Glyph g, Pen pen, float start, float step) {
			if (start > 0.9f) render.DrawLine(pen, g.Bounds.Left + start, g.Bounds.Top, g.Bounds.Left + start, g.Bounds.Bottom);

			if (step > 0.9f) {
				for (float x = g.Bounds.Left + start + step; x < g.Bounds.Right - 1; x += step) {
					render.DrawLine(pen, x, g.Bounds.Top, x, g.Bounds.Bottom);
				}
			}
		}

		public override void VisitCurve(PrintCurve curve) {
			// определяем параметры рисования
			Pen pen;
			// The hovered curve gets a temporary pen, one unit wider with the same dash style.
			// Only that temporary pen is disposed at the end.
			if (HoveredGlyph == curve) {
				pen = new Pen(curve.Pen.Color, curve.Pen.Width+1);
				pen.DashStyle = curve.Pen.DashStyle;
			} else {
				pen = curve.Pen;
			}

			PrintCurveList list = curve.ParentList;
			CurveData data = curve.Curve.Data;
			Range range = curve.VisibleRange & list.Range;
			// рисуем кривую
			List<PointF> buf = new List<PointF>();
			// Each NaN sample ends the current segment, so gaps in the data stay gaps and are not
			// bridged by a line.
			foreach (double depth in data.GetDepths(range)) {
				float value = data.GetValue(depth);
				if (!float.IsNaN(value)) {
					buf.Add(new PointF(curve.Value2Mm(value), list.Depth2Mm(depth)));
				} else {
					//Поскольку единого курсора не хватает для обработки множества областей
					//определения, будем выводить каждую область определения в отдельном
					//сегменте.
					FlushCurveSegment(buf, pen);
				}
			}
			//Осталось последний сегмент вывести
			FlushCurveSegment(buf, pen);			
			if (HoveredGlyph == curve) pen.Dispose();

			base.VisitCurve(curve);
		}

		/// <summary>
		/// Рисует сегмент кривой и сбрасывает буфер. Заодно страхует от
		/// вырожденных сегментов с числом точек менее двух.
		/// </summary>
		/// <param name="buf">Буфер с точками сегмента.</param>
		/// <param name="pen">Перо, которым будем рисовать.</param>
		private void FlushCurveSegment(List<PointF> buf, Pen pen) {
			// A segment with a single point is not drawn. The buffer is cleared anyway, so that
			// point cannot join the next segment.
			if (buf.Count > 1) {
				render.DrawCurve(pen, buf.ToArray());
			}
			buf.Clear();
		}

		/// <summary>Рисует закраску кривой определённого цвета.</summary>
		/// <param name="curve">Печатный объект кривой</param>
		/// <param name="range">Диапазон печатаемой кривой</param>
		private void DrawCurveFill(PrintCurve curve, Range range) {
			PrintCurveList list = curve.ParentList;
			curve.Curve.Update();
			foreach(CurvePolygon polyg in curve.Curve.Fill.Polygons) {
				// Points hold the value in X and the depth in Y, in data units. Polygons with
				// fewer than 3 points are skipped. The loop stops at the first polygon that starts
				// below range.Max, and polygons that end above range.Min are skipped.
				if (polyg.Points.Count < 3) {
					continue;
				}
				PointF p;
				p = polyg.Points[0];
				if (p.Y > range.Max) {
				  //Полигоны идут сверху вниз, поэтому, как только мы выходим за нижнюю
				  //границу, можно не рассматривать последующие полигоны.
				  break;
				}
				p = polyg.Points[polyg.Points.Count - 1];
				if (p.Y < range.Min) {
				  continue;
				}
				List<PointF> pointset = new List<PointF>();
				//Можно выделить на одну точку больше(вдруг понадобится добавить ещё одну)
				pointset.Capacity = polyg.Points.Count;
				float previousdepth = float.NaN;
				// Points above range.Min are skipped. The first kept point is preceded by a point
				// on the Fill.Value base line at its depth. The first point deeper than Max+0.001
				// closes the outline back to the base line at the previous depth. For example,
				// base 0, range 100..200 and points (5,90),(7,120),(6,180),(4,210) give
				// (0,120),(7,120),(6,180),(0,180).
				foreach (PointF point in polyg.Points) {
					if (point.Y < range.Min) {
						continue;
					} else if (point.Y > range.Max+0.001) {
						/* 
						В принципе можно было бы определить пересечение линии полигона с
						нижней границей диапазона, это можно было бы не пересчитывать всякий
						раз. При этом надо было бы обеспечить то, чтобы совокупность таких
						точек была непрерывной, иначе в области пропала бы закраска. 
						Поскольку мы должны восстанавливать величину кривой в данной точке,
						этот метод не даст достаточной экономии.
						*/
						if (float.IsNaN(previousdepth)) {
							break;
						} else {
							pointset.Add(new PointF(
								curve.Value2Mm(curve.Curve.Fill.Value), 
								list.Depth2Mm(previousdepth)
							));
						}
						break;
					}
					if (float.IsNaN(previousdepth)) {
						//Первая точка-можно и надо оконтурить закраску пределами диапазона
						//глубин.
						pointset.Add(new PointF(
							curve.Value2Mm(curve.Curve.Fill.Value),
							list.Depth2Mm(point.Y)
						));
					}
					pointset.Add(new PointF(
						curve.Value2Mm(point.X), 
						list.Depth2Mm(point.Y)
					));
					previousdepth = point.Y;
				}
				//В рассматриваемом диапазоне расположено не менее одной линии полигона.
				if (pointset.Count > 2) {
					if (polyg.Color != Color.FromArgb(255, 255, 255)) {
						render.FillPolygon(polyg.Color, pointset.ToArray());
					}
					using (Pen pen = new Pen(curve.Pen.Color, curve.Pen.Width / 2)) {
						render.DrawLine(
							pen,
							pointset[0].X, pointset[0].Y, 
							pointset[pointset.Count - 1].X, pointset[pointset.Count - 1].Y
						);
					}
				}
			}
		}

		public override void VisitCurveScale(PrintCurveScale scale) {
			if (scale.NoZero) {
				DrawNoZeroScale(scale);
			}
			else {
				DrawOrdinaryScale(scale);
			}
			// Passing false means the border appears only while the scale is hovered.
			DrawBorder(scale, false);
			base.VisitCurveScale(scale);
		}

		private void DrawOrdinaryScale(PrintCurveScale scale) {
			RectangleF r = scale.Bounds;
			// Tick height is the scale height minus one text line, which leaves room for the
			// labels below the ticks.
			float height = r.Height - Draw.GetTextSizeMm("M", scale.Font).Height;

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			Color color = scale.Pen.Color;

			float x = 0;
			r = scale.Bounds;
			float y1 = r.Top;
			float y2 = y1 + height;
			string s = "";
			// A tick is placed every MarkStep from x = 0 while x is less than the width, and each
			// is labelled with the curve value at that offset. A width of 50 and a step of 20 give
			// ticks at 0, 20 and 40.
			while (x < scale.Bounds.Width) {
				float v = scale.Curve.MmToValue(scale.Curve.Bounds.Left + x);
				s = Str.ToString(v);
				render.DrawLine(scale.Pen, x, y1, x, y2);
				render.DrawString(s, scale.Font, color, x, y2, format);
				x += scale.MarkStep;
			}
			
			// размерность рисуем после последней отметки
			x = x - scale.MarkStep + Draw.GetTextSizeMm(s, scale.Font).Width;
			format.Alignment = StringAlignment.Near;
			render.DrawString(scale.Dimension, scale.Font, color, x, y2, format);
			format.Dispose();
		}

		private void DrawNoZeroScale(PrintCurveScale scale) {
			// Draws a horizontal line at mid height with arrowheads at both ends, 3 long and 1 to
			// each side.
			float y = scale.Bounds.Top + scale.Bounds.Height / 2;
			float x1 = scale.Bounds.Left;
			float x2 = scale.Bounds.Right;
			float d = 1;
			float l = 3;

			render.DrawLine(scale.Pen, x1, y, x2, y);
			render.DrawLine(scale.Pen, x1, y, x1 + l, y - d);
			render.DrawLine(scale.Pen, x1, y, x1 + l, y + d);
			render.DrawLine(scale.Pen, x2, y, x2 - l, y - d);
			render.DrawLine(scale.Pen, x2, y, x2 - l, y + d);

			// The label value is the curve's Dimension times MarkStep/10, so 2 and 20 give 4. It
			// is written right of x2, then written again with a minus sign ending at x1.
			float value = scale.Curve.Dimension * (scale.MarkStep / 10);
			string s = Str.ToString(value) + " " + scale.Dimension;
			Color color = scale.Pen.Color;
			StringFormat format = new StringFormat();
			format.LineAlignment = StringAlignment.Center;
			render.DrawString(s, scale.Font, color, x2, y, format);
			s = "-" + s;
			format.Alignment = StringAlignment.Far;
			render.DrawString(s, scale.Font, color, x1, y, format);
			format.Dispose();
		}

		/// <summary>
		/// Each rectangle from Printer.GetPagesBounds gets a dashed border 2 wide and a centred
		/// label numbered from 1.
		/// </summary>
		public void DrawPageBounds(PrintPage page, Color color) {
			Pen pen = new Pen(color, 2);
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			Font f = new Font("Arial", 64);
			int i = 1;

			foreach (RectangleF r in Printer.GetPagesBounds(page)) {
				string s = String.Format("Страница {0}", i++);
				render.DrawRectangle(pen, r);
				render.DrawString(s, f, color, r, sf);
			}
			f.Dispose();
			sf.Dispose();
			pen.Dispose();
		}

		public void DrawRullers(PrintPage page) {
			foreach (PrintRuller ruller in page.Rullers) {
				DrawRuller(ruller);
			}
		}

		/// <summary>
		/// A hovered glyph always gets a temporary red pen, even when visible is false, and that
		/// pen is disposed after drawing.
		/// </summary>
		private void DrawBorder(Glyph g, bool visible) {
			Pen pen;
			if (HoveredGlyph == g) {
				pen = new Pen(Color.Red);
			} else if (visible) {
				pen = g.Pen;
			} else {
				return;
			}
			render.DrawRectangle(pen, g.Bounds);
			if (HoveredGlyph == g) pen.Dispose();
		}

		/// <summary>
		/// A ruler is two dotted lines through its position that span the whole device bounds.
		/// </summary>
		private void DrawRuller(PrintRuller ruller) {
			Pen pen;
			if (ruller == HoveredRuller) {
				pen = new Pen(Color.Black);
			} else {
				pen = new Pen(Color.LightGray);
			}
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

			RectangleF r = render.GetBounds();
			render.DrawLine(pen, r.Left, ruller.Position.Y, r.Right, ruller.Position.Y);
			render.DrawLine(pen, ruller.Position.X, r.Top, ruller.Position.X, r.Bottom);
			pen.Dispose();
		}
	}
}
