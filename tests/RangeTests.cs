using melteNor;
using Xunit;

namespace HoleEditor2.Tests
{
    public class RangeTests
    {
        [Fact]
        public void AddWidensEmptyRangeToPoint()
        {
            Range r = Range.Null;
            r.Add(5);
            Assert.Equal(5, r.Min);
            Assert.Equal(5, r.Max);
        }
    }
}
