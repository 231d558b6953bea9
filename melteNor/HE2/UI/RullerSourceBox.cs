using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace melteNor.HE2.UI
{
/// <summary>
/// Уголок между линейками GlyphBox. Из него, как и из линеек, вытягивается направляющая
/// (перетаскивание начинают обработчики GlyphBox); рисуется перекрестье направляющей.
/// </summary>
public class RullerSourceBox : Control
{
    public RullerSourceBox()
    {
        SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint |
            ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        Rectangle r = ClientRectangle;
        ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.Etched);
        using (Pen pen = new Pen(ForeColor))
        {
            // Пунктир - как направляющие на странице
            pen.DashStyle = DashStyle.Dot;
            int x = r.Width / 2, y = r.Height / 2;
            e.Graphics.DrawLine(pen, x, 2, x, r.Height - 3);
            e.Graphics.DrawLine(pen, 2, y, r.Width - 3, y);
        }
        base.OnPaint(e);
    }
}

}
