/*
 * Document gathers one file's curves, print pages, values, user ranges, marks and lithology
 * column. It re-raises changes from these parts as its own events. A values change first refreshes
 * the pages through Page_UpdateValues and then fires ValuesChanged. A curve list change first
 * syncs the pages through Page_SyncCurves and then fires CurvesChanged. The lithology column can
 * be replaced through the Lyth setter, which moves the Changed subscription to the new column.
 */
namespace melteNor.HE2
{
  //
  // Документ
  //
  public class Document
  {
    #region Fields
    private string _filename = "";
    
    private Data.CurveList        _curves;
    private Print.PageList        _pages;
    private ValueCollection       _values;
    private Data.UserRanges       _ranges;
    private Data.UserMarks        _marks;
    /// <summary>
    /// Null until Lyth is set.
    /// </summary>
    private Lyth.LythCol          _lyth;
    #endregion
    
    #region Constructors
    public Document()
    {
      _curves = new Data.CurveList();
      // The page list gets this document as its owner.
      _pages = new Print.PageList(this);
      // Values start from the default values in the global options.
      _values = new ValueCollection(HEdit2.Options.DefaultValues);
      _ranges = new Data.UserRanges();
      _marks  = new Data.UserMarks();
      
      // These subscriptions are made once. Assign copies into these same collections, so the
      // handlers stay attached.
      _curves.Changed += OnCurvesChanged;
      _values.Changed += OnValuesChanged;
    }
    #endregion
    
    #region Methods
    /// <summary>
    /// Copies into the existing collections instead of replacing them, which keeps the Changed
    /// subscriptions made in the constructor. An image lithology column is copied, since
    /// Lyth.Properties changes its range in place.
    /// </summary>
    public void Assign(Document source)
    {
      FileName = source.FileName;
      
      Curves.Assign(source.Curves);
      Values.Assign(source.Values);
      Pages.Assign(source.Pages);
      Ranges.Assign(source.Ranges);
      Marks.Assign(source.Marks);
      HE2.Lyth.LythColImage img = source.Lyth as HE2.Lyth.LythColImage;
      // Image columns are copied. Any other column type is shared by reference with the source
      // document.
      Lyth = img != null ? new HE2.Lyth.LythColImage(img.Image, img.Range) : source.Lyth;
    }
    #endregion
    
    #region Properties
    public Data.CurveList Curves
    {
      get { return _curves; }
    }
    
    public Print.PageList Pages
    {
      get { return _pages; }
    }

    public ValueCollection Values
    {
      get { return _values; }
    }
    
    public Data.UserRanges Ranges
    {
      get { return _ranges; }
    }
    
    public Data.UserMarks Marks
    {
      get { return _marks; }
    }
    
    public Lyth.LythCol Lyth
    {
      get { return _lyth; }
      set
      {
        // Unsubscribing first stops the old column from raising LythChanged on this document.
        if (_lyth != null)
        {
          _lyth.Changed -= OnLythChanged;
        }
        _lyth = value;
        // LythChanged fires on every assignment, including null or the same column.
        DoLythChanged();
        
        if (_lyth != null)
        {
          _lyth.Changed += OnLythChanged;
        }
      }
    }
    
    public string FileName
    {
      get { return _filename; }
      set
      {
        _filename = value;
        DoFileNameChanged();
      }
    }
    #endregion
    
    #region Event Processing
    public event DocEventHandler FileNameChanged;
    public event DocEventHandler ValuesChanged;
    public event DocEventHandler CurvesChanged;
    public event DocEventHandler LythChanged;
    
    private void OnValuesChanged()
    {
      // The pages are refreshed before listeners are notified, so handlers see pages with the new
      // values.
      Page_UpdateValues.Execute(this);
      if (ValuesChanged != null)
      {
        ValuesChanged(this);
      }
    }
    
    private void OnCurvesChanged()
    {
      // The pages are synced to the curve list before CurvesChanged reaches listeners.
      Page_SyncCurves.Execute(Pages, Curves);
      
      if (CurvesChanged != null)
      {
        CurvesChanged(this);
      }
    }
    
    private void DoFileNameChanged()
    {
      if (FileNameChanged != null)
      {
        FileNameChanged(this);
      }
    }
    
    private void OnLythChanged(Lyth.LythCol l)
    {
      DoLythChanged();
    }
    
    private void DoLythChanged()
    {
      if (LythChanged != null)
      {
        LythChanged(this);
      }
    }
    
    #endregion
  }
}
