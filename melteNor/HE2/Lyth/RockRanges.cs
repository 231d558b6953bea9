/*
 * Keeps a depth-ordered chain of rock boundaries by holding only its first and last RockEdge.
 * Ranges can be appended only at or below the current bottom. AddRange makes the edges and pairs
 * them into RockRange objects, and GetEdges walks the chain through each edge's NextEdge.
 */
using System;
using System.Collections.Generic;

namespace melteNor.HE2.Lyth
{
    /// <summary>
    /// Набор пород по глубинам
    /// Линейный СПИСОК границ
    /// </summary>
    public class RockRanges
    {
        /// <summary>
        /// On the empty list the first call makes edges at 0 and 10. The second finds the bottom at
        /// 10 equal to its Min and adds only an edge at 20, so Range becomes 0..20.
        /// </summary>
        public RockRanges()
        {
            AddRange(new Range(0, 10));
            AddRange(new Range(10, 20));
        }

        public bool Empty
        {
            get { return _first_edge == null || null == _last_edge; }
        }
        public Range Range
        {
            get
            {
                if (Empty)
                    return Range.Null;
                return new Range(_first_edge.Depth, _last_edge.Depth);
            }
        }
        /// <summary>
        /// Add new range to end
        /// </summary>
        public RockRange AddRange(Range r)
        {
            if (r.IsNull)
                throw new Exception("Adding null range");
            if (Empty)
            {
                _first_edge = new RockEdge(r.Min);
                _last_edge = new RockEdge(r.Max);
                return new RockRange(_first_edge, _last_edge);
            }
            // A range starting exactly at the bottom reuses the last edge, so neighbouring ranges
            // share one boundary.
            if (_last_edge.Depth == r.Min)
            {
                RockEdge prev = _last_edge;
                _last_edge = new RockEdge(r.Max);
                return new RockRange(prev, _last_edge);
            }
            // A range starting below the bottom leaves a gap: with the bottom at 20, adding 25..30
            // makes new edges at 25 and 30.
            if (r.Min > _last_edge.Depth)
            {
                RockEdge plast = _last_edge;
                RockEdge pmin = new RockEdge(r.Min);
                _last_edge = new RockEdge(r.Max);
                RockRange left = new RockRange(plast, pmin);
                return new RockRange(pmin, _last_edge);
            }
            // Ranges starting above the current bottom, which would overlap existing edges, are
            // rejected.
            throw new Exception("This type of interval insertion not supported");

        }

        RockEdge _first_edge;
        RockEdge _last_edge;

        public IEnumerable<RockEdge> GetEdges()
        {
            for (RockEdge pe = _first_edge; pe != null; pe = pe.NextEdge)
            {
                yield return pe;
            }
        }
    }
}
