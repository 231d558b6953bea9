using System;
using System.Collections.Generic;
using System.Drawing;

namespace melteNor.HE2.Data
{
  //
  // диапазон вынесенной области на графике
  //
  public class UserRange
  {
    /// <summary>
    /// Public fields with no validation.
    /// </summary>
    public Range Range;
    public Color Color;
    public string Name;
    public bool Fixed;
    
    public UserRange(Range r, string n, Color c)
    {
      Range = r;
      Color = c;
      Name = n;
    }
    
    public UserRange(double min, double max)
    {
      Range = new Range(min, max);
      Color = Color.Blue;
      Name = "Int";
    }
  }
  
  //
  // Список вынесенных областей
  //
  public class UserRanges : List<UserRange>
  {
    /// <summary>
    /// Copies the ranges, so the two lists share no UserRange objects.
    /// </summary>
    public void Assign(UserRanges src)
    {
      Clear();
      AddRange(src.ConvertAll(r => new UserRange(r.Range, r.Name, r.Color) { Fixed = r.Fixed }));
    }
    
    // суммарный интервал по всем областям
    public Range Range
    {
      // Union of all ranges; Range.Null when the list is empty.
      get
      {
        Range r = Range.Null;
        foreach (UserRange ur in this) r.Add(ur.Range);
        return r;
      }
    }
  }
}
