/*
 * Curve holds one log curve: its id, name, alias, units, status, sampled data, pen and fill for
 * drawing, the interval it was recorded over, extra values and value marks. Most constructors set
 * the name and data first and then call LoadDefaults, which looks up options by Name, so the name
 * must be in place before that call. Assign copies every field from another curve, and Update
 * rebuilds the fill polygons only after the data reports a change.
 */
using System;
using System.Drawing;

namespace melteNor.HE2.Data
{
	/// <summary>
	/// Статус кривой
	/// </summary>
	public enum CurveStatus
	{
		Undefined,    // Не определен
		Print,       // распечатка
		Control,      // контроль
		Calibrate,    // калибровка
		Deleting,     // в процессе удаления
		Main,         // основная
		Error,        // ошибочная
		Edited        // редактируемая
	}
	/// <summary>
	/// Событие кривой
	/// </summary>
	public delegate void CurveEventHandler(Curve crv);

  //
  // кривая
  //
  public sealed class Curve
  {
    // фиксированный идентификатор
    private int _id;
    
    // состояние кривой
    private CurveStatus _status;
    
    // имя
    private string _name = "";
    
    // мнемоника
    private string _alias = "";
    
    // единицы измерения
    private string _dimension = "";
    
    // основной диапазон кривой
    private CurveData _data = new CurveData();
    
    // цвет
    private Pen _pen = new Pen(Color.Black);
    
    // заливка
    private CurveFill _fill = new CurveFill();
    
    /// <summary>
    /// Stays Range.Null until SourceDepth is set or Assign copies it from another curve.
    /// </summary>
    private Range _recordeddepth = Range.Null;
    
    // дополнительная информация
    private ValueCollection _values = new ValueCollection();
    
    // пользовательские отметки на кривой
    private UserMarks _valuemarks = new UserMarks();
    
    // ctor
    public Curve()
    {
      LoadDefaults();
    }
    
    /// <summary>
    /// LoadDefaults runs after the name is stored, because the options item it reads is chosen by
    /// Name.
    /// </summary>
    public Curve(int id, string name)
    {
      _id = id;
      _name = name;
      
      LoadDefaults();
    }
    
    /// <summary>
    /// No LoadDefaults here: alias, dimension and colours come from the source curve, not from the
    /// options.
    /// </summary>
    public Curve(Curve source)
    {
      Assign(source);
    }
    
    public Curve(double step, Range range)
      :this("", step, range)
    {
    }
    
    public Curve(string name, double step, Range range)
    {
      // Name, Step and Range are set before LoadDefaults so that the options lookup uses this
      // name.
      Name = name;
      Data.Step = step;
      Data.Range = range;
      
      LoadDefaults();
    }
    
    // copy
    public void Assign(Curve source)
    {
      _name = source._name;
      _alias = source._alias;
      _dimension = source._dimension;
      _id = source._id;
      
      _data.Assign(source._data);
      // The pen is cloned, so changing this curve's colour later does not change the source curve.
      _pen = (Pen)source.Pen.Clone();
      _fill.Assign(source._fill);
      
      _status = source._status;
      _recordeddepth = source.SourceDepth;
      
      _values.Assign(source._values);
      _valuemarks.Assign(source._valuemarks);
    }
    
    public override string ToString()
    {
      return _name + "  " + _data.Range.ToString();
    }

    #region Properties
    // имя кривой
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }
    
    // мнемоника кривой
    public string Alias
    {
      get { return _alias; }
      set { _alias = value; }
    }
    
    // отображаемое имя
    public string DisplayName
    {
      get
      {
        // The comparison ignores case: name "GR" with alias "gr" shows "GR", while name "GR" with
        // alias "GK" shows "GR [GK]".
        if (string.Compare(_name, _alias, true) == 0)
          return _name;
        
        return string.Format("{0} [{1}]", _name, _alias);
      }
    }
    
    // единицы измерения
    public string Dimension  
    {
      get { return _dimension; }
      set { _dimension = value; }
    }
    
    // состояние кривой
    public CurveStatus Status
    {
      get { return _status; }
      set { _status = value; }
    }
    
    // интервал по которому кривая была записана
    public Range SourceDepth
    {
      get { return _recordeddepth; }
      set { _recordeddepth = value; }
    }
    
    // фиксированный идентификатор
    public int ID
    {
      get { return _id; }
      internal set { _id = value; }
    }
    
    // дополнительная информация о кривой
    public ValueCollection Values
    {
      get { return _values; }
      // The new value is handed to Assign on the existing collection, so the instance the getter
      // returns is always the same object.
      set { _values.Assign(value); }
    }
    
    // диапазон данных
    public CurveData Data
    {
      get { return _data; }
    }
    
    // пользовательские отметки по глубине
    public DepthMarks Marks
    {
      get { return Data.Marks; }
    }
    
    // диапазон значений в виде интервала
    public Range ValueRange
    {
      // Reads and writes the options item for the current Name, so renaming the curve switches
      // which item this property uses.
      get { return Options.ValueRange; }
      set { Options.ValueRange = value; }
    }
    
    // настройки (из файла)
    public CurveOptionsItem Options
    {
      // Looked up in the global options on every access and never stored here.
      get { return HEdit2.Options.Curves[Name]; }
    }
    
    // цвет линии
    public Pen Pen
    {
      get { return _pen; }
      // The pen is cloned, so the caller's pen and this curve's pen stay separate objects.
      set { _pen = (Pen)value.Clone(); }
    }
    
    public Color Color
    {
      get { return Pen.Color; }
      // Changes the colour of this curve's own pen in place.
      set { Pen.Color = value; }
    }
    
    // заливка
    public CurveFill Fill
    {
      get { return _fill; }
    }
    
    // отметки для интервала значений
    public UserMarks ValueMarks
    {
      get { return _valuemarks; }
    }
    #endregion
    
    // обновление внутренних данных
    public void Update()
    {
      // The fill is rebuilt only when the data is flagged Modified. Clearing the flag afterwards
      // makes repeated calls do nothing until the data changes again.
      if (_data.Modified)
      {
        Fill.Update(Data);
        _data.Modified = false;
      }
    }
    
    // настройки из XML
    public void LoadDefaults()
    {
      // This is the same lookup as Options. Alias, dimension and colours overwrite whatever the
      // curve held before.
      CurveOptionsItem opt = HEdit2.Options.Curves[Name];
      
      this.Alias = opt.Method;
      this.Dimension = opt.Dimension;
      // Recolours the existing pen instead of replacing it.
      this.Pen.Color = opt.Color;
      Fill.LoColor = opt.LoColor;
      Fill.HiColor = opt.HiColor;
    }
  }
}
