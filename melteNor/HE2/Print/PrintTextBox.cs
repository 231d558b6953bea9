/*
 * PrintTextBox is a text glyph on a print page. Its SourceText can carry placeholders, and Update
 * replaces them through the document's Values to produce VisibleText. With AutoSize on, Update
 * also resizes the bounds to the measured text. The setters for the text and for AutoSize call
 * Update immediately. Assign copies every text setting from another box and then recomputes.
 */
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

namespace melteNor.HE2.Print
{
  public class PrintTextBox : Glyph, IGlyphFont
  {
    // ctor
    public PrintTextBox()
    {
      // The default size is 20 by 5, in the same millimetre units AutoSize measures in.
      Bounds = new RectangleF(0, 0, 20, 5);
      SourceText = "Text";
    }
    
    public override void Accept(GlyphVisitor visitor)
    {
      // Double dispatch: the visitor receives this glyph as text.
      visitor.VisitText(this);
    }
    
    #region Methods
    public override void Assign(Glyph source)
    {
      base.Assign(source);
      
      // The cast expects source to be a PrintTextBox; base.Assign has already copied the common
      // glyph state.
      PrintTextBox tb = source as PrintTextBox;
      _sourcetext = tb._sourcetext;
      _visibletext = tb._visibletext;
      // Font and format are cloned, so the two boxes share no GDI+ objects.
      _font = (Font)tb.Font.Clone();
      _format = (StringFormat)tb._format.Clone();
      _border = tb._border;
      _autosize = tb._autosize;
      _movehorz = tb._movehorz;
      _movevert = tb._movevert;
      
      // Recomputed because this box's document may hold different values than the source's.
      Update();
    }
    #endregion
    
    #region Properties
    [DisplayName("Текст")]
    public string SourceText
    {
      get { return _sourcetext; }
      set { _sourcetext = value; Update(); }
    }
    private string _sourcetext = "";
    
    [Browsable(false)]
    public string VisibleText
    {
      get
      {
        // Computed lazily on first read. If it is still null after Update, the raw source text is
        // returned.
        if (_visibletext == null)
        {
          Update();
        }
        
        if (_visibletext != null)
        {
          return _visibletext;
        }
        
        return _sourcetext;
      }
    }
    private string _visibletext;
    
    [DisplayName("Шрифт")]
    public Font Font
    {
      get { return _font; }
      set { _font = (Font)value.Clone(); }
    }
    private Font _font = new Font("Arial", 12);
    
    public Color FontColor
    {
      // The text colour is kept in the glyph's Pen.
      get { return Pen.Color; }
      set { Pen.Color = value; }
    }
    
    [DisplayName("Формат")]
    public StringFormat Format
    {
      get { return _format; }
      // Copy constructor, so later changes to the caller's format do not affect this box.
      set { _format = new StringFormat(value); }
    }
    private StringFormat _format = new StringFormat();
    
    [DisplayName("Рамка")]
    public bool Border
    {
      get { return _border; }
      set { _border = value; }
    }
    private bool _border;
    
    [DisplayName("Автоматический размер")]
    public bool AutoSize
    {
      get { return _autosize; }
      // Switching AutoSize on resizes the box at once.
      set { _autosize = value; Update(); }
    }
    private bool _autosize;
    
    public bool MoveHorz
    {
      get { return _movehorz; }
      set { _movehorz = value; }
    }
    private bool _movehorz = true;
    
    public bool MoveVert
    {
      get { return _movevert; }
      set { _movevert = value; }
    }
    private bool _movevert = true;
    
    public override void Update()
    {
      if (Document != null)
      {
        // Placeholders are filled from the owning document's values; without a document the text
        // is drawn as written.
        _visibletext = Document.Values.ReplaceValues(_sourcetext);
      }
      else
      {
        _visibletext = _sourcetext;
      }
      
      if (AutoSize)
      {
        // Size is measured from the substituted text that is drawn, in millimetres.
        _bounds.Size = Draw.GetTextSizeMm(_visibletext, Font);
      }
    }
    #endregion
  }
}
