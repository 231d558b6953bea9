/*
 * Picks and drives what the mouse edits on a curve view. Selector is the base, with do-nothing
 * hooks for drag, commit, cancel, delete and draw. CreateDefault hit-tests the open document at
 * the pointer's depth and position in a fixed priority order, and returns the first matching
 * editor. GetCursor repeats that order to choose a resize cursor. UserRangeMover drags one edge of
 * a range inside an undo step, and CurveShifter shifts a curve's values over a depth range.
 */
using System;
using System.Drawing;

using melteNor;
using melteNor.HE2.Data;


namespace melteNor.HE2.UI
{
/// <summary>
/// Every hook is a no-op here, and Commit returns null unless a subclass overrides it.
/// </summary>
internal class Selector
{
    /// <summary> Drag selection </summary>
    public virtual void Drag(CurveViewSurface s, Point pos)
    {}
    /// <summary> Commit selection </summary>
    public virtual Selector Commit()
    {return null;}
    /// <summary> Cancel selection </summary>
    public virtual void Cancel()
    {}
    /// <summary> Delete selection </summary>
    public virtual void Delete()
    {}
    /// <summary> Draw selection </summary>
    public virtual void Draw(CurveGraphics g)
    {}
    /// <summary>
    /// Stays null unless a subclass calls CreateObjectMenu.
    /// </summary>
    public System.Windows.Forms.ContextMenuStrip Menu;

    /// <summary>
    /// Menu of a mark or a range: properties, delete (Delete), fix or release, and colours. The
    /// fix label is chosen once, when the menu is built, so it reflects the Fixed state at that moment.
    /// </summary>
    protected void CreateObjectMenu(string name, bool isFixed, EventHandler onDialog, EventHandler onFixed, Action<Color> setColor)
    {
        // Each call builds a new menu that replaces the previous one.
        Menu = new System.Windows.Forms.ContextMenuStrip();
        Menu.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Свойства", null, onDialog));
        // The item calls the virtual Delete, so the subclass's override does the removal.
        Menu.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Удалить " + name, null, delegate { Delete(); }));
        Menu.Items.Add(new System.Windows.Forms.ToolStripMenuItem(isFixed ? "Разрешить перемещение" : "Зафиксировать", null, onFixed));
        Menu.Items.Add(new System.Windows.Forms.ToolStripSeparator());
        // The colour items only pass a fixed Color to the caller's setColor callback, so the
        // caller decides what gets recoloured.
        Menu.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Красный", Button_Icons.Color_Red, delegate { setColor(Color.Red); }));
        Menu.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Зеленый", Button_Icons.Color_Green, delegate { setColor(Color.Green); }));
        Menu.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Синий", Button_Icons.Color_Blue, delegate { setColor(Color.Blue); }));
        Menu.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Коричневый", Button_Icons.Color_Brown, delegate { setColor(Color.Brown); }));
        Menu.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Оранжевый", Button_Icons.Color_Orange, delegate { setColor(Color.Orange); }));
        Menu.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Фиолетовый", Button_Icons.Color_Violet, delegate { setColor(Color.Violet); }));
        Menu.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Желтый", Button_Icons.Color_Yellow, delegate { setColor(Color.Yellow); }));
    }

    /// <summary> Create new default selection </summary>
    public static Selector CreateDefault(CurveViewSurface s, Point pos, bool rightbutton)
    {
        // With no document open there is nothing to pick.
        if(HEdit2.Document == null) return null;
        // Marks and ranges are matched by depth only, so the pointer's X matters only for the
        // curve checks below.
        double depth = s.Y2Depth(pos.Y);

        // select mark
        foreach(UserMark m in HEdit2.Document.Marks)
            if(s.DepthCatch(m.Value, depth))
                return new DepthUserMarkMover(m);

        // select range

        foreach(UserRange r in HEdit2.Document.Ranges)
        {
            // Grabbing an edge makes the opposite edge the fixed base. For a range of 100..200
            // grabbed near 100, the base is 200, so the Min edge follows the pointer.
            if(s.DepthCatch(r.Range.Min, depth))
                return new UserRangeMover(r, r.Range.Max);
            if(s.DepthCatch(r.Range.Max, depth))
                return new UserRangeMover(r, r.Range.Min);
            // A right click inside a range but not on an edge opens that range's menu. A left
            // click there falls through to the curve checks.
            if(rightbutton && r.Range.Contains(depth))
                return new UserRangeMenu(r);
        }

        // select user mark
        Selector mover;
        // Curves are checked in document order, and within each curve a user mark wins over a
        // fill.
        foreach(Curve c in HEdit2.Document.Curves)
        {
            // The first non-null result is returned.
            mover = CurveUserMarkMover.Select(s, pos, c);
            if(mover != null)return mover;
            mover = CurveFillMover.Select(s, pos, c);
            if(mover != null)return mover;
        }

        // nothing
        if(rightbutton)return null;
        
        // A left click on empty space starts a new selection at the pointer depth.
        return new SelectionMover(s, depth);
    }

    /// <summary> returns selector cursor </summary>
    public static System.Windows.Forms.Cursor GetCursor(CurveViewSurface s, Point pos, System.Windows.Forms.Cursor def)
    {
        // Mirrors the order in CreateDefault. Depth edges give SizeNS, curve items give SizeWE,
        // and anything else gives the caller's default.
        if(HEdit2.Document == null) return def;
        double depth = s.Y2Depth(pos.Y);

        // select mark
        foreach(UserMark m in HEdit2.Document.Marks)
            if(s.DepthCatch(m.Value, depth))
                return System.Windows.Forms.Cursors.SizeNS;

        // select range
        foreach(UserRange r in HEdit2.Document.Ranges) {
            if(s.DepthCatch(r.Range.Min, depth))
                return System.Windows.Forms.Cursors.SizeNS;
            if(s.DepthCatch(r.Range.Max, depth))
                return System.Windows.Forms.Cursors.SizeNS;
        }

        // select user mark
        Selector mover;
        foreach(Curve c in HEdit2.Document.Curves)
        {
            mover = CurveUserMarkMover.Select(s, pos, c);
            if(mover != null)return System.Windows.Forms.Cursors.SizeWE;
            mover = CurveFillMover.Select(s, pos, c);
            if(mover != null)return System.Windows.Forms.Cursors.SizeWE;
        }

        // select selection
        if(s.DepthCatch(HEdit2.Selected.Depth.Min, depth))
            return System.Windows.Forms.Cursors.SizeNS;

        // Unlike CreateDefault, this also reports the edges of the current selection.
        if(s.DepthCatch(HEdit2.Selected.Depth.Max, depth))
            return System.Windows.Forms.Cursors.SizeNS;

        return def;
    }

}



internal class UserRangeMover : Selector
{
    private UserRange _range;
    /// <summary>
    /// Depth of the edge that stays put while the other edge is dragged.
    /// </summary>
    private double _base;

    public UserRangeMover(UserRange r, double b)
    {
        // The undo snapshot is taken when the mover is created, before any drag, so a single
        // Commit records the whole drag.
        HEdit2.Undo.CreateFullUndo("Перемещение интервала");
        _range = r;
        _base = b;
    }

    public override void Drag(CurveViewSurface s, Point pos)
    {
        // A fixed range ignores dragging.
        if(_range.Fixed)
            return;
        // The depth is rounded to the number of decimals in RoundDepth.
        double depth = Math.Round(s.Y2Depth(pos.Y), HEdit2.Options.View.RoundDepth);
        // Ordering the ends keeps Min below Max, even when the pointer passes the base. With base
        // 200, a drag to 150 gives 150..200 and a drag to 250 gives 200..250.
        if(depth > _base)
            _range.Range = new Range(_base, depth);
        else
            _range.Range = new Range(depth, _base);
    }

    public override Selector Commit()
    {
        // The undo step is committed only when the range was movable.
        if(!_range.Fixed)
            HEdit2.Undo.Commit();
        return this;
    }

    public override void Delete()
    {
        // Deletion is recorded as its own undo step.
        HEdit2.Undo.CreateFullUndo("Удаление интервала");
        HEdit2.Document.Ranges.Remove(_range);
        HEdit2.Undo.Commit();
        base.Delete();
    }
}



/// <summary>
/// Shifts the values of one curve over a depth range; _original keeps the original values so every drag
/// recomputes from them, and Cancel restores them.
/// </summary>
internal class CurveShifter : CurveDataEditor
{
    public enum Mode {None, Top, Bottom, All};

    private Mode _mode;
    /// <summary>
    /// _start and _end are in curve value units, and both begin at the press position, so the first
    /// shift is zero.
    /// </summary>
    private float _start;
    private float _end;

    public CurveShifter(Curve c, Range r, Mode m, float pos)
        : base(c, r, "Сдвиг кривой")
    {
        _mode = m;
        _start = pos;
        _end = pos;
    }

    public override void Drag(CurveViewSurface s, Point pos)
    {
        // The pointer's X is converted to a value in the curve's value range.
        _end = s.X2Value(pos.X, _curve.ValueRange);
        // Writing from the unchanged original each time keeps repeated drags from adding up.
        MoveCurve(_original, _curve.Data);
    }

    public override void Draw(CurveGraphics g)
    {
        // The original segment is drawn in a bold pen as a reference under the moved curve.
        g.DrawCurveSegment(_original, _range, _curve.ValueRange, g.BoldPen(_curve.Pen));
    }

    // static

    public static Mode GetMode(Range r, double depth)
    {
        // Gives the depth's relative position in the range: 0 at Min and 1 at Max. For a range of
        // 100..200, depth 120 gives 0.2 (Top), 150 gives 0.5 (All) and 190 gives 0.9 (Bottom).
        // Depths outside the range give None.
        double mdepth = (depth - r.Min) / r.Size;
        if(mdepth < 0)
            return Mode.None;
        if(mdepth < 0.25)
            return Mode.Top;
        if(mdepth < 0.75)
            return Mode.All;
        if(mdepth < 1.0)
            return Mode.Bottom;
        return Mode.None;
    }

    public static System.Drawing.Image GetIcon(Mode mode)
    {
        switch(mode)
        {
        case Mode.All:
            return Edit_Hints.Shift_ArrowCenter;
        case Mode.Top:
            return Edit_Hints.Shift_ArrowTop;
        case Mode.Bottom:
            return Edit_Hints.Shift_ArrowBottom;
        }
        // None has no icon.
        return null;
    }

    // private

    private void MoveCurve(CurveData src, CurveData dst)
    {
        // In None mode the data is left unchanged.
        switch(_mode)
        {
            case Mode.All:
                MoveCurve(src, dst, _end - _start);
                break;
            case Mode.Top:
                MoveCurve(src, dst, _end - _start, 0);
                break;
            case Mode.Bottom:
                MoveCurve(src, dst, 0, _end - _start);
                break;
        }
    }

    private void MoveCurve(CurveData src, CurveData dst, float s)
    {
        foreach(double depth in src.GetDepths(_range))
        {
            // Every depth gets the same offset, and a NaN value stays NaN after the addition.
            dst.SetValue(depth, src.GetValue(depth) + s, false);
        }
    }

    /// <summary>
    /// The offset goes linearly from top at Min to bottom at Max. In Top mode with a shift of 4, a
    /// point one quarter of the way down moves by 3 and the bottom edge does not move.
    /// </summary>
    private void MoveCurve(CurveData src, CurveData dst, float top, float bottom)
    {
        double coef;
        float val, shif;
        foreach(double depth in src.GetDepths(_range))
        {
            coef = (depth - _range.Min) / _range.Size;
            val = src.GetValue(depth);
            // Gaps in the data (NaN values) are skipped and not written.
            if(float.IsNaN(val)) continue;
            shif = top + (bottom - top) * (float)coef;
            dst.SetValue(depth, val + shif, false);
        }
    }
}

}
