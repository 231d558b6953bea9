/*
 * RockEdge is a depth boundary between two rock ranges. Its prev and next range links are internal
 * fields, and NextEdge steps over the following range to the boundary after it.
 */
namespace melteNor.HE2.Lyth
{
  //
  // Граница породы
  //
  public class RockEdge
  {
    internal RockRange _prev_range;
    internal RockRange _next_range;
    private  double _depth;
    
    public RockEdge(double d)
    {
      _depth = d;
    }
    
    public double Depth
    {
      get { return _depth; }
      set { _depth = value; }
    }
    
    // следующий пласт
    public RockRange NextRange
    {
      get { return _next_range; }
    }
    
    // предыдущий пласт
    public RockRange PrevRange
    {
      get { return _prev_range; }
    }
    
    // следующая граница
    public RockEdge NextEdge
    {
      get
      {
        // Null when no range follows, which makes this the last edge.
        if (NextRange != null) return NextRange.NextEdge;
        return null;
      }
    }
  }
}
