/*
 * Base of the printable glyph tree. Each glyph has bounds relative to its parent, a parent link,
 * an ordered child list and its own pen. Document and absolute position are found by walking up
 * the parent chain. Changes made through Bounds, Add, Remove and Clear call the overridable Update
 * hook. Assign rebuilds another glyph's subtree by recreating each known child type and assigning
 * into it.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace melteNor.HE2.Print
{
	public abstract class Glyph
	{
		#region Data
		protected RectangleF _bounds;
		protected Glyph _parent = null;
		protected LinkedList<Glyph> _childs = new LinkedList<Glyph>();
		Pen _pen = new Pen(Color.Black, HEdit2.Options.Print.BorderWidth);
		#endregion
		#region Accessors
		public virtual Pen Pen
		{
			get { return _pen; }
			// Cloning keeps later changes to the caller's pen from reaching this glyph.
			set { _pen = (Pen)value.Clone(); }
		}
		public virtual Document Document
		{
			get
			{
				// Walks up to the root, so a glyph with no parent gives null unless a subclass
				// overrides this.
				if (_parent != null)
					return _parent.Document;
				return null;
			}
		}
		public Glyph Parent
		{
			get { return _parent; }
		}
		/// <summary>
		/// Location relative parent
		/// </summary>
		public RectangleF Bounds
		{
			get { return _bounds; }
			set
			{
				// Skipping equal values keeps Update from running when nothing moved.
				if (_bounds == value) return;
				_bounds = value;
				Update();
			}
		}
		/// <summary>
		/// Absolute bounds on page
		/// </summary>
		public RectangleF AbsoluteBounds
		{
			get
			{
				// Parent offsets add up: a child at (5,5) inside a parent whose absolute origin is
				// (10,20) lands at (15,25) with its own size.
				if (_parent != null)
				{
					RectangleF b = _parent.AbsoluteBounds;

					return new RectangleF(
						b.X + _bounds.X,
						b.Y + _bounds.Y,
						_bounds.Width,
						_bounds.Height);
				}
				return _bounds;
			}
		}
		/// <summary>
		/// Pos, Width and Height write the field directly and, unlike Bounds, do not call Update.
		/// </summary>
		public PointF Pos
		{
			get { return _bounds.Location; }
			set { _bounds.Location = value; }
		}
		public float Width
		{
			get { return _bounds.Width; }
			set { _bounds.Width = value; }
		}
		public float Height
		{
			get { return _bounds.Height; }
			set { _bounds.Height = value; }
		}
		public float PenWidth
		{
			get { return Pen.Width; }
			set { Pen.Width = value; }
		}
		public Color PenColor
		{
			get { return Pen.Color; }
			set { Pen.Color = value; }
		}
		#endregion
		#region Tools
		/// <summary>
		/// Преобразует абсолютные координаты в координаты глифа
		/// </summary>
		public PointF Absolute2Local(PointF p)
		{
			// For example, the absolute point (30,40) on a glyph whose absolute origin is (10,15)
			// becomes (20,25).
			RectangleF abs = this.AbsoluteBounds;
			return new PointF(p.X - abs.X, p.Y - abs.Y);
		}
		#endregion
		#region Overridable's
		/// <summary>
		/// Accept visitor of required class
		/// </summary>
		public abstract void Accept(GlyphVisitor visitor);
		public virtual void Assign(Glyph source)
		{
			// Children are cleared first, so Assign replaces the subtree rather than merging into
			// it. Child types not listed below are not copied.
			Clear();
			this.Bounds = source.Bounds;
			this.Pen = source.Pen;
			foreach (Glyph glyph in source._childs)
			{
				Glyph target = null;
				if (glyph is PrintHead)
					target = Add(new PrintHead());
				else if (glyph is PrintTextBox)
					target = Add(new PrintTextBox());
				else if (glyph is PrintCurveList)
					target = Add(new PrintCurveList());
				else if (glyph is PrintCurveScale)
					target = Add(new PrintCurveScale());
				else if (glyph is PrintCurve)
				{
					// A curve is rebuilt with the same ID against this glyph's document (PageList binds
					// the page to it before Assign).
					target = Add(new PrintCurve(Document, (glyph as PrintCurve).ID));
				}
				if (target != null)
					target.Assign(glyph);
			}
		}
		public virtual void Update()
		{
			
		}
		public virtual void SaveDefaults()
		{
			
		}
		#endregion
		#region As parent
		public IEnumerable<Glyph> GetChilds()
		{
			return _childs;
		}
		public Glyph Add(Glyph glyph)
		{
			_childs.AddLast(glyph);
			glyph._parent = this;
			Update();
			return glyph;
		}
		public void Remove(Glyph glyph)
		{
			// Update runs only when the glyph really was one of the children.
			if (!_childs.Remove(glyph)) return;
			Update();
		}
		public void Clear()
		{
			_childs.Clear();
			Update();
		}
		#endregion
	}
}
