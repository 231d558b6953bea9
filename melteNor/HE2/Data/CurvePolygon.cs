/*
 * Builds filled polygons that shade a curve against a threshold Value. CurveFill.Update walks the
 * samples in index order and starts a new polygon wherever the curve crosses Value or the data has
 * a NaN gap. Each polygon begins and ends on the Value line. Polygons above Value get HiColor and
 * those below get LoColor. Points are stored as (value, depth), so x is the curve value and y is
 * the depth.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace melteNor.HE2.Data
{
  //
  // многоугольник для рисования заливки кривой
  //
  public class CurvePolygon
  {
    private Color _color;
    private List<PointF> _points = new List<PointF>();
    
    public Color Color
    {
      get { return _color; }
    }
    
    public List<PointF> Points
    {
      get { return _points; }
    }
    
    public bool IsValid
    {
      // An area needs at least three points; a polygon with fewer is not drawable as a shape.
      get { return _points.Count > 2; }
    }
    
    public CurvePolygon(Color c)
    {
      _color = c;
    }
    
    public void Add(float val, double depth)
    {
      _points.Add(new PointF(val, (float)depth));
    }
  }

  //
  // информация о заливке кривой
  //
  public class CurveFill
  {
    private List<CurvePolygon> _polygons = new List<CurvePolygon>();
    private Color _locolor = Color.Red;
    private Color _hicolor = Color.Blue;
    /// <summary>
    /// NaN turns filling off: Update then leaves Polygons empty.
    /// </summary>
    private float _value = float.NaN;
    
    public List<CurvePolygon> Polygons
    {
      get { return _polygons; }
    }
    
    public Color LoColor { get { return _locolor; } set { _locolor = value; } }
    public Color HiColor { get { return _hicolor; } set { _hicolor = value; } }
    public float Value { get { return _value; } set { _value = value; } }
    
    public void Assign(CurveFill src)
    {
      _polygons.Clear();
      // The list itself is new, but it holds the same CurvePolygon objects as src until either
      // fill runs Update and rebuilds its own list.
      _polygons.AddRange(src._polygons);
      _locolor = src._locolor;
      _hicolor = src._hicolor;
      _value = src._value;
    }
    
    // обновить заливку
    public void Update(CurveData data)
    {
      // The list is cleared before the NaN check, so turning the fill off leaves no old polygons
      // behind.
      _polygons.Clear();
      
      if (float.IsNaN(Value)) return;
      
      // обработка
      CurvePolygon current = null;
      // Holds the previous sample. When current is non-null the previous sample was a number,
      // because a NaN sample resets current to null.
      float lastval = float.NaN;
      
      for (int i = 0; i < data.Count; ++i)
      {
        float val = data[i];
        double depth = data.Idx2Depth(i);
        
        if (!float.IsNaN(val))
        {
          // данные есть
          
          if (current == null)
          {
            // This is the first sample of a run, either at the start or after a gap. The polygon
            // opens on the Value line at this depth and then takes the sample itself.
            current = AddPolygon(val, depth);
            current.Add(val, depth);
          }
          else
          {
            // The polygon continues only while both samples lie strictly on the same side. A
            // sample equal to Value takes the crossing branch.
            if ((lastval < Value && val < Value) || (lastval > Value && val > Value))
            {
              // продолжаем многоугольник
              current.Add(val, depth);
            }
            else
            {
              // граница пересечения
              float f  = Flt.GetFactor(lastval, val, Value);
              // The crossing depth lies between the previous and current sample depths, placed by
              // the factor Flt.GetFactor gives for lastval, val and Value.
              double d = Flt.Lerp(data.Idx2Depth(i - 1), depth, f);
              
              // завершаем предыдущий
              current.Add(Value, d);
              
              // начинаем новый
              current = AddPolygon(val, d);
              // The new polygon has already opened on the Value line at the crossing depth; the
              // current sample is its next point.
              current.Add(val, depth);
            }
          }
        }
        else
        {
          // пропуск данных
          
          if (current != null)
          {
            // A gap closes the open polygon back on the Value line at the depth of the NaN sample.
            current.Add(Value, depth);
            current = null;
          }
        }
        
        // Updated for NaN samples too, although a NaN here only matters after current is reset.
        lastval = val;
      }
      
      // конец
      if (current != null)
      {
        // The last polygon is closed at the maximum of the data range rather than at the last
        // sample's own depth.
        current.Add(Value, data.Range.Max);
      }
    }
    
    private CurvePolygon AddPolygon(float val, double depth)
    {
      // A sample exactly equal to Value gets LoColor.
      CurvePolygon p = new CurvePolygon(val > Value ? HiColor : LoColor);
      p.Add(Value, depth);
      
      _polygons.Add(p);
      return p;
    }
  }
}
