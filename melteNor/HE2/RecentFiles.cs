/*
 * RecentFiles keeps up to three recent file paths, oldest first. Add skips a path already present,
 * ignoring case, and drops the oldest entry when the list is full. It raises Changed only when a
 * path is actually added. ReadWrite saves the paths as Path nodes, or on load replaces the list
 * with the stored paths whose files still exist.
 */
using System;
using System.Collections.Generic;

namespace melteNor.HE2
{
  //
  // список последних файлов
  //
  public class RecentFiles
  {
    #region Fields
    private List<string> Items = new List<string>();
    private const int MaxCount = 3;
    #endregion
    
    #region Methods
    public void Add(string path)
    {
      // повторяющийся путь не добавляем      
      foreach (string s in Items)
      {
        // A duplicate is not moved to the end, so it keeps its old position.
        if (string.Compare(s, path, true) == 0)
        {
          return;
        }
      }
      
      // превышен лимит - удаляем самый первый
      if (Items.Count >= MaxCount)
      {
        // Example: [a, b, c] plus d becomes [b, c, d].
        Items.RemoveAt(0);
      }
      
      Items.Add(path);
      
      if (Changed != null)
        Changed(this, EventArgs.Empty);
    }
    #endregion
    
    #region Properties
    public int Count
    {
      get { return Items.Count; }
    }
    #endregion
    
    #region GetEnumerator
    /// <summary>
    /// A public GetEnumerator is enough for foreach, even though the class does not implement
    /// IEnumerable.
    /// </summary>
    public IEnumerator<string> GetEnumerator()
    {
      return Items.GetEnumerator();
    }
    #endregion
    
    #region Events
    public event EventHandler Changed;
    #endregion
    
    #region ReadWrite
    public void ReadWrite(melteNor.IO.SimpleXml xml)
    {
      if (xml.IsWriting)
      {
        foreach (string it in Items)
        {
          xml.AddTextNode("Path", it);
        }
      }
      else
      {
        // Loading replaces the list without raising Changed and without applying MaxCount.
        Items.Clear();
        foreach (melteNor.IO.SimpleXml el in xml.Nodes("Path"))
        {
          if (System.IO.File.Exists(el.Text))
          {
            Items.Add(el.Text);
          }
        }
      }
    }
    #endregion
  }
}
