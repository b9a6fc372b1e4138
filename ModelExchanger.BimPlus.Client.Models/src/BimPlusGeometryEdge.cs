using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// Edge of a byte polyeder between two points, given by their one-based numbers. Value
    /// equality over begin and end, so an edge can be looked up in a dictionary; the reversed edge
    /// is a different edge.
    /// </summary>
    [Serializable]
    public class BimPlusGeometryEdge : ICloneable, IEquatable<BimPlusGeometryEdge>
    {
        public int begin;
        public int end;

        public BimPlusGeometryEdge()
        {
        }

        public BimPlusGeometryEdge(int begin, int end)
        {
            this.begin = begin;
            this.end = end;
        }

        public object Clone()
        {
            return new BimPlusGeometryEdge(begin, end);
        }

        public bool Equals(BimPlusGeometryEdge other)
        {
            if (other == null) return false;
            return begin == other.begin && end == other.end;
        }

        public override bool Equals(object obj)
        {
            return obj is BimPlusGeometryEdge other && Equals(other);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (begin*397) ^ end;
            }
        }
    }
}
