/*
 * Joins two RockEdge objects into an interval. The constructor registers itself as the first
 * edge's next range and the second edge's previous range, which links edges and ranges into a
 * chain in both directions.
 */
using System;

namespace melteNor.HE2.Lyth{
    public class RockRange
    {
        #region Nested

        RockEdge _prev_edge;
        RockEdge _next_edge;
        #endregion 
        #region Constructor

        public RockRange(RockEdge e1, RockEdge e2){
            _prev_edge = e1;
            _next_edge = e2;

            e1._next_range = this;
            e2._prev_range = this;
        }

        #endregion 
        #region Properties

        /// <summary>
        /// Built from the edges' current depths on every call, so it follows any later edge moves.
        /// </summary>
        public Range Range {
            get { return new Range(_prev_edge.Depth, _next_edge.Depth); }
        }

        public RockEdge NextEdge {
            get { return _next_edge; }
        }

        public RockEdge PrevEdge {
            get { return _prev_edge; }
        }

        #endregion

    }
}
