/*
 * Hit-tests a point against a tree of print glyphs and records which glyph is under it and which
 * mouse actions it allows. Pick resets the result and starts the visit. Each Visit method compares
 * the point with the glyph's bounds, using a band of one unit around edges and lines. VisitChilds
 * shifts the point into the children's coordinates, so a later match deeper in the tree overwrites
 * an earlier one. Cursor is derived from the resulting action flags.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using melteNor.HE2.Data;

namespace melteNor.HE2.Print
{
	public sealed class GlyphPicker : GlyphVisitor
	{
		public const float Density = 1f;

		/// <summary>
		/// Kept in the coordinates of the glyph being visited. VisitChilds shifts it and then
		/// restores it.
		/// </summary>
		PointF point;

		Glyph _selectedglyph;
		PrintRuller _selectedruller;
		MouseAction _action;

		[Flags]
		public enum MouseAction
		{
			None = 0, 
			MoveHorz = 1, MoveVert = 2, MoveAll = MoveHorz | MoveVert, 
			SizeHorz = 4, SizeVert = 8, 
			Delete = 0x10
		}

		/// <summary>
		/// All results are reset first, so a miss leaves SelectedGlyph null and Action None.
		/// </summary>
		public void Pick(PointF point, Glyph glyph)
		{
			this.Point = point;
			_selectedglyph = null;
			_selectedruller = null;
			_action = MouseAction.None;
			glyph.Accept(this);
		}

		public Glyph SelectedGlyph => _selectedglyph;

		public PrintRuller SelectedRuller => _selectedruller;

		public PointF Point
		{
			get
			{
				return point;
			}
			set
			{
				point = value;
			}
		}

		public MouseAction Action => _action;

		public bool CanMoveAll => (Action & MouseAction.MoveAll) == MouseAction.MoveAll;

		public bool CanMoveHorz => (Action & MouseAction.MoveHorz) == MouseAction.MoveHorz;

		public bool CanMoveVert => (Action & MouseAction.MoveVert) == MouseAction.MoveVert;

		public bool CanSizeHorz => (Action & MouseAction.SizeHorz) == MouseAction.SizeHorz;

		public bool CanSizeVert => (Action & MouseAction.SizeVert) == MouseAction.SizeVert;

		public Cursor Cursor
		{
			get
			{
				// MoveAll is tested first because it also satisfies both single-move checks. Moves
				// win over sizes, and Delete alone gives the default cursor.
				if(CanMoveAll) 
				{
					return Cursors.SizeAll;
				}
				if(CanMoveHorz) 
				{
					return Cursors.SizeWE;
				}
				if(CanMoveVert) 
				{
					return Cursors.SizeNS;
				}
				if(CanSizeHorz) 
				{
					return Cursors.SizeWE;
				}
				if(CanSizeVert) 
				{
					return Cursors.SizeNS;
				}
				return Cursors.Default;
			}
		}

		public override void VisitGlyph(Glyph glyph)
		{
			VisitChilds(glyph);
		}

		public override void VisitPage(PrintPage page)
		{
			// A ruler hit returns at once, without visiting children, so rulers take precedence
			// over everything on the page.
			if(SelectRuller(page.Rullers)) 
			{
				return;
			}
			// Children are still visited, so a hit inside a child can replace this page resize.
			if(this.IsOnRightEdge(page.Bounds)) 
			{
				_action = MouseAction.SizeHorz;
				_selectedglyph = page;
			}
			VisitChilds(page);
		}

		/// <summary>
		/// Checks rulers in list order and stops at the first one the point lies on. A point near
		/// both a ruler's X and its Y gets MoveHorz and MoveVert, which is MoveAll.
		/// </summary>
		bool SelectRuller(PrintRullerList rullers)
		{
			foreach(PrintRuller r in rullers) 
			{
				if(this.IsOnHorzLine(r.Position.Y)) 
				{
					_action |= MouseAction.MoveVert;
				}
				if(this.IsOnVertLine(r.Position.X)) 
				{
					_action |= MouseAction.MoveHorz;
				}
				if(_action != MouseAction.None) 
				{
					_selectedruller = r;
					return true;
				}
			}
			return false;
		}

		public override void VisitHead(PrintHead head)
		{
			// The bottom edge band is tested before the interior, so a point there resizes rather
			// than deletes. A locked head hides its children from picking.
			if(this.IsOnBottomEdge(head.Bounds)) 
			{
				_action = MouseAction.SizeVert;
				_selectedglyph = head;
			}
			else if(this.IsOnRect(head.Bounds)) 
			{
				_action = MouseAction.Delete;
				_selectedglyph = head;
			}
			if(!head.Locked)
			{
				VisitChilds(head);
			}
		}

		public override void VisitCurves(PrintCurveList curves)
		{
			if(this.IsOnRect(curves.Bounds)) 
			{
				_action = MouseAction.Delete;
				_selectedglyph = curves;
			}
			VisitChilds(curves);
		}

		public override void VisitText(PrintTextBox text)
		{
			// Auto-sized text is never resized, only deleted or moved. Otherwise the bottom edge
			// wins over the right edge at the corner, and the interior is tested last.
			if(text.AutoSize) 
			{
				if (IsOnRect(text.Bounds)) 
				{
					_action = MouseAction.Delete;
					if (text.MoveHorz) 
					{
						_action |= MouseAction.MoveHorz;
					}
					if (text.MoveVert) 
					{
						_action |= MouseAction.MoveVert;
					}
					_selectedglyph = text;
				}
			}
			else if(this.IsOnBottomEdge(text.Bounds)) 
			{
				_action = MouseAction.SizeVert;
				_selectedglyph = text;
			}
			else if(this.IsOnRightEdge(text.Bounds)) 
			{
				_action = MouseAction.SizeHorz;
				_selectedglyph = text;
			}
			else if(this.IsOnRect(text.Bounds)) 
			{
				_action = MouseAction.Delete;
				if(text.MoveHorz) 
				{
					_action |= MouseAction.MoveHorz;
				}
				if(text.MoveVert) 
				{
					_action |= MouseAction.MoveVert;
				}
				_selectedglyph = text;
			}
			VisitChilds(text);
		}

		public override void VisitCurve(PrintCurve curve)
		{
			// Converts the point's Y to a depth and requires it inside both the list's range and
			// the curve's own range, where a null range means no limit.
			double depth = curve.ParentList.Mm2Depth(this.point.Y);
			if(curve.ParentList.Range.IsNull || curve.ParentList.Range.Contains(depth)) 
			{
				if(curve.Range.IsNull || curve.Range.Contains(depth)) 
				{
					double step=curve.Curve.Data.Step;
					float min, max, val;
					// Takes the data's min, max and value within one step either side of the depth
					// and maps them to horizontal positions.
					if(curve.Curve.Data.GetExtends(new Range(depth-step, depth+step), out min, out max, out val)) 
					{
						float left=curve.Value2Mm(min);
						float right=curve.Value2Mm(max);
						// Narrow spans are widened around the value. For example, min at 10.2 and
						// max at 10.8 give a width of 0.6, so the hit zone becomes v-1 to v+1.
						if(right-left<2) 
						{
							float v=curve.Value2Mm(val);
							left=v-1;
							right=v+1;
						}
						if(left<=point.X && point.X<=right) 
						{
							_selectedglyph = curve;
							_action = MouseAction.MoveHorz | MouseAction.Delete;
						}
					}
				}
			}
			VisitChilds(curve);
		}

		public override void VisitCurveScale(PrintCurveScale scale)
		{
			// A NoZero scale moves freely. Otherwise the right edge resizes it and the interior
			// allows only vertical moves.
			if(scale.NoZero) 
			{
				if(IsOnRect(scale.Bounds))
				{
					_action = MouseAction.MoveHorz | MouseAction.MoveVert | MouseAction.Delete;
					_selectedglyph = scale;
				}
			}
			else
			{
				if(IsOnRightEdge(scale.Bounds))
				{
					_action = MouseAction.SizeHorz | MouseAction.Delete;
					_selectedglyph = scale;
				}
				else
				{
					if(IsOnRect(scale.Bounds))
					{
						_action = MouseAction.MoveVert | MouseAction.Delete;
						_selectedglyph = scale;
					}
				}
			}
			VisitChilds(scale);
		}

		/// <summary>
		/// Child bounds are relative to the parent, so the parent's origin is subtracted before the
		/// visit. It is added back afterwards so siblings and later checks see the same point.
		/// </summary>
		protected override void VisitChilds(Glyph glyph)
		{
			RectangleF b = glyph.Bounds;
			this.point.X -= b.X;
			this.point.Y -= b.Y;
			base.VisitChilds (glyph);
			this.point.X += b.X;
			this.point.Y += b.Y;
		}

		bool IsOnRect(RectangleF r)
		{
			// All four sides are inclusive.
			return r.Left <= point.X && r.Top <= point.Y && point.X <= r.Right && point.Y <= r.Bottom;
		}

		bool IsOnBottomEdge(RectangleF r)
		{
			return r.Left <= point.X && point.X <= r.Right && point.Y >= r.Bottom - 1 && point.Y <= r.Bottom + 1;
		}

		bool IsOnRightEdge(RectangleF r)
		{
			return r.Top <= point.Y && point.Y <= r.Bottom && point.X >= r.Right - 1 && point.X <= r.Right + 1;
		}

		bool IsOnHorzLine(float y)
		{
			// Strict comparisons, so the band around a ruler line is open at y±1.
			return point.Y > y-1 && point.Y < y+1;
		}

		bool IsOnVertLine(float x)
		{
			return point.X > x-1 && point.X < x+1;
		}

	}
}
