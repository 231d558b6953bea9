/*
 * Draws a lithology column from an image stretched over the depth Range. Draw maps the requested
 * interval r onto image rows and onto output pixels, and crops both sides where the two intervals
 * only partly overlap. Setting the image or the range raises Changed.
 */
using System;
using System.Drawing;

namespace melteNor.HE2.Lyth
{
  //
  // Колонка литологии на основе картинки
  //
  public class LythColImage : LythCol
  {
    #region Fields
    private Image _image;
    #endregion
    
    #region Constructors
    public LythColImage(Image image, Range r)
    {
      _image = image;
      // The base Range setter raises Changed, although no handler can be attached yet inside the
      // constructor.
      Range = r;
    }
    #endregion
    
    #region Methods
    public override void Draw(Graphics g, Range r, Rectangle rect)
    {
      // проверяем на попадание картинки в интервал
      if (!r.IsIntersect(Range)) return;
      
      // область картинки в целом
      double k1 = ((r.Min - Range.Min) / Range.Size);
      // These are the ends of r as fractions of the image range. Example: Range 100–200 and r
      // 150–250 give k1 0.5 and k2 1.5, so the image is read from half its height down to the
      // bottom.
      double k2 = ((r.Max - Range.Min) / Range.Size);
      
      // в пикселах
      int imgtop = 0;
      int imgbottom = _image.Height;
      if (k1 > 0) imgtop = (int)(k1 * _image.Height);
      if (k2 < 1) imgbottom = (int)(k2 * _image.Height);
      
      // область вывода
      k1 = ((Range.Min - r.Min) / r.Size);
      // Same example: k1 = (100-150)/100 = -0.5 keeps desttop at rect.Top, and k2 = (200-150)/100
      // = 0.5 puts destbottom at the middle of rect.
      k2 = ((Range.Max - r.Min) / r.Size);
      
      int desttop    = rect.Top;
      int destbottom = rect.Bottom;
      if (k1 > 0) desttop    = rect.Top + (int)(k1 * rect.Height);
      if (k2 < 1) destbottom = rect.Top + (int)(k2 * rect.Height);
      
      Rectangle src = new Rectangle(0, imgtop, _image.Width, imgbottom-imgtop);
      Rectangle dst = new Rectangle(rect.Left, desttop, rect.Width, destbottom - desttop);
      
      g.DrawImage(_image, dst, src, GraphicsUnit.Pixel);
    }
    
    // библиотечная функция
    public void SetRange(Range r)
    {
      Range = r;
    }
    #endregion
    
    #region Properties
    public Image Image
    {
      get { return _image; }
      set
      {
        _image = value;
        // Changed lets a Document holding this column raise its LythChanged.
        DoChanged();
      }
    }
    #endregion
  }
}
