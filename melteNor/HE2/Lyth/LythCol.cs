using System;
using System.Drawing;

namespace melteNor.HE2.Lyth
{
  /// <summary>
  /// Raised with the column that changed.
  /// </summary>
  public delegate void LythEventHandler(LythCol l);

  //
  // Колонка литологии
  //
  public abstract class LythCol
  {
    #region Fields
    /// <summary>
    /// Range.Null until a subclass sets it.
    /// </summary>
    private Range _range = Range.Null;
    #endregion
    
    #region Methods
    public abstract void Draw(Graphics g, Range range, Rectangle rect);
    #endregion
    
    #region Properties
    public Range Range
    {
      get { return _range; }
      // Only subclasses may set the range, and every assignment raises Changed.
      protected set
      {
        _range = value;
        DoChanged();
      }
    }
    #endregion
    
    #region Event Processing
    public event LythEventHandler Changed;
    
    protected void DoChanged()
    {
      if (Changed != null)
      {
        Changed(this);
      }
    }
    #endregion
  }
  
  //
  // Колонка литологии на основе границ пластов
  //
  public class LythColHpx : LythCol
  {
    #region Fields
    private RockRanges _ranges = new RockRanges();
    #endregion
    
    #region Methods
    /// <summary>
    /// Draws each rock edge inside range as a horizontal line. The y position is measured from
    /// rect.Top.
    /// </summary>
    public override void Draw(Graphics g, Range range, Rectangle rect)
    {
      Pen pen = new Pen(Color.Black, 2);
      
      // Pixels per depth unit. Example: a 200 px tall rect over a 100-unit range gives 2, so depth
      // Min + 30 is drawn at rect.Top + 60. A zero-size range makes this infinite.
      double factor = (double)rect.Height / range.Size;
      
      // рисуем границы пластов
      foreach (RockEdge edge in Ranges.GetEdges())
      {
        if (range.Contains(edge.Depth))
        {
          int h = rect.Top + (int)((edge.Depth - range.Min) * factor);
          g.DrawLine(pen, rect.Left, h, rect.Right, h);
        }
      }
    }
    #endregion
    
    #region Properties
    public RockRanges Ranges
    {
      get { return _ranges; }
    }
    #endregion
  }
}
