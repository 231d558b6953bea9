using System;
using System.Drawing;
using System.Windows.Forms;

using melteNor.HE2.Print;

namespace melteNor.HE2.UI
{
/// <summary>
/// Поверхность редактирования страницы. Координаты страницы - в миллиметрах: Origin - точка
/// страницы в левом верхнем углу поверхности, Zoom - масштаб. Мышь, клавиши и рисование
/// отданы манипулятору текущего режима (Mode).
/// </summary>
public class GlyphSurface : Control
{
    /// <summary>
    /// Поле вокруг страницы, мм, до которого можно прокрутить
    /// </summary>
    private const float PageMargin = 10f;

    /// <summary>
    /// Точек экрана на миллиметр; им же GDI+ переводит миллиметры в BeginPaint
    /// </summary>
    private static readonly PointF Dpm = Draw.ScreenDPM;

    private PageEditMode _mode;
    private IGlyphManipulator _manipulator;
    private PrintPage _page;
    private PointF _origin;
    private float _zoom = 1f;
    private PointF _mousepos;

    public GlyphSurface()
    {
        SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint |
            ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        SetMode(PageEditMode.Select);
    }

    public event EventHandler SelectedChanged;

    /// <summary>
    /// Сменились начало, масштаб, размер или страница
    /// </summary>
    public event EventHandler ViewChanged;

    /// <summary>
    /// Режим: Select - выделение и перемещение объектов, Hand - перемещение листа
    /// </summary>
    public PageEditMode Mode
    {
        get { return _mode; }
        set { if (value != _mode) SetMode(value); }
    }

    private void SetMode(PageEditMode mode)
    {
        if (_manipulator != null)
            _manipulator.UnRegister();
        _mode = mode;
        switch (mode)
        {
            case PageEditMode.Select: _manipulator = new GlyphSelectManipulator(); break;
            case PageEditMode.Hand: _manipulator = new GlyphHandManipulator(); break;
            default: _manipulator = null; break;
        }
        if (_manipulator != null)
            _manipulator.Register(this);
        Invalidate();
    }

    /// <summary>
    /// Точка страницы (мм) в левом верхнем углу
    /// </summary>
    public PointF Origin
    {
        get { return _origin; }
        set
        {
            if (value == _origin) return;
            _origin = value;
            OnViewChanged();
        }
    }

    /// <summary>
    /// Масштаб: 1 - миллиметр страницы равен миллиметру экрана
    /// </summary>
    public float Zoom
    {
        get { return _zoom; }
        set
        {
            if (value == _zoom) return;
            _zoom = value;
            OnViewChanged();
        }
    }

    /// <summary>
    /// Другая страница показывается с левого верхнего угла, выделение с прежней снимается.
    /// Та же страница (HEdit2.Selected.UpdatePage) только перерисовывается; выделение
    /// остаётся, пока выделенный объект есть на ней.
    /// </summary>
    public PrintPage Page
    {
        get { return _page; }
        set
        {
            Glyph sel = SelectedGlyph;
            if (sel != null && (value != _page || !Contains(value, sel)))
                SelectedGlyph = null;
            if (value != _page)
            {
                _page = value;
                _origin = SurfaceBounds.Location;
            }
            OnViewChanged();
        }
    }

    private static bool Contains(Glyph parent, Glyph glyph)
    {
        foreach (Glyph child in parent.GetChilds())
            if (child == glyph || Contains(child, glyph))
                return true;
        return false;
    }

    /// <summary>
    /// Выделенный объект; есть только в режиме Select
    /// </summary>
    public Glyph SelectedGlyph
    {
        get
        {
            GlyphSelectManipulator sel = _manipulator as GlyphSelectManipulator;
            return sel == null ? null : sel.SelectedGlyph;
        }
        set
        {
            GlyphSelectManipulator sel = _manipulator as GlyphSelectManipulator;
            if (sel != null)
                sel.SelectedGlyph = value;
        }
    }

    /// <summary>
    /// Последнее положение мыши на странице, мм
    /// </summary>
    public PointF MousePos
    {
        get { return _mousepos; }
    }

    /// <summary>
    /// Всё, что можно прокрутить, мм: страница (и листы печати, если показаны их границы)
    /// с полем вокруг. Без страницы - пусто.
    /// </summary>
    public RectangleF SurfaceBounds
    {
        get
        {
            if (_page == null)
                return RectangleF.Empty;
            RectangleF r = _page.Bounds;
            if (HEdit2.Options.View.PageBreaks)
                foreach (RectangleF sheet in Printer.GetPagesBounds(_page))
                    r = RectangleF.Union(r, sheet);
            r.Inflate(PageMargin, PageMargin);
            return r;
        }
    }

    /// <summary>
    /// Видимая часть страницы, мм
    /// </summary>
    public RectangleF VisibleBounds
    {
        get
        {
            PointF lt = Px2Mm(Point.Empty);
            PointF rb = Px2Mm(new Point(ClientSize.Width, ClientSize.Height));
            return RectangleF.FromLTRB(lt.X, lt.Y, rb.X, rb.Y);
        }
    }

    /// <summary>
    /// Точка поверхности (пиксели) в миллиметрах страницы
    /// </summary>
    public PointF Px2Mm(Point p)
    {
        return new PointF(_origin.X + p.X / (Dpm.X * _zoom), _origin.Y + p.Y / (Dpm.Y * _zoom));
    }

    /// <summary>
    /// Дальше манипулятор рисует в миллиметрах страницы
    /// </summary>
    public void BeginPaint(Graphics g)
    {
        // Область перерисовки (пиксели) libgdiplus при миллиметрах читает как миллиметры и
        // отсекает не то: лист рисуется целиком
        g.ResetClip();
        g.PageUnit = GraphicsUnit.Millimeter;
        // Масштаб преобразованием, а не PageScale: libgdiplus не учитывает PageScale при миллиметрах
        g.ScaleTransform(_zoom, _zoom);
        g.TranslateTransform(-_origin.X, -_origin.Y);
    }

    public void OnSelectedChanged()
    {
        if (SelectedChanged != null)
            SelectedChanged(this, EventArgs.Empty);
    }

    protected virtual void OnViewChanged()
    {
        Invalidate();
        if (ViewChanged != null)
            ViewChanged(this, EventArgs.Empty);
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        OnViewChanged();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        _mousepos = Px2Mm(e.Location);
        base.OnMouseMove(e);
    }

    /// <summary>
    /// Фокус нужен для клавиш манипулятора (стрелки, Delete, Ctrl/Shift с колесом)
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
        Focus();
        base.OnMouseDown(e);
    }

    protected override bool IsInputKey(Keys keyData)
    {
        switch (keyData & Keys.KeyCode)
        {
            case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
                return true;
        }
        return base.IsInputKey(keyData);
    }
}

}
