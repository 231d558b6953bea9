/*
 * Checks Range.Add with Range.Null: adding a value to it gives a one-point range, and adding it to
 * a range leaves that range unchanged.
 */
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

        [Fact] // issue 23, find 17
        public void AddingEmptyRangeKeepsBounds()
        {
            Range r = new Range(5, 10);
            r.Add(Range.Null);
            Assert.Equal(new Range(5, 10), r);
        }
    }
}
