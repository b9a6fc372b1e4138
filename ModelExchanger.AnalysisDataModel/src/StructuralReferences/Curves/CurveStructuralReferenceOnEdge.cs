using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.StructuralReferences.Curves
{
    /// <summary>
    /// Places a curve load on an edge of a surface (a <see cref="StructuralSurfaceMember"/>): either one of its
    /// boundary edges, by index, or one of its internal edges (a <see cref="StructuralCurveEdge"/>).
    /// </summary>
    public sealed class CurveStructuralReferenceOnEdge : ICurveStructuralReference, IEquatable<CurveStructuralReferenceOnEdge>
    {
        private CurveStructuralReferenceOnEdge()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CurveStructuralReferenceOnEdge"/> class on a boundary edge.
        /// </summary>
        /// <param name="member2D">The referenced surface.</param>
        /// <param name="edge">The zero-based index of the boundary edge.</param>
        public CurveStructuralReferenceOnEdge(StructuralSurfaceMember member2D, int edge)
        {
            Member2D = Guard.IsNotNull(member2D, nameof(member2D));
            Edge = edge;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CurveStructuralReferenceOnEdge"/> class on an internal edge.
        /// The edge index is then -1: no boundary edge is chosen.
        /// </summary>
        /// <param name="member2D">The referenced surface.</param>
        /// <param name="internalEdge">The internal edge of the surface.</param>
        public CurveStructuralReferenceOnEdge(StructuralSurfaceMember member2D, StructuralCurveEdge internalEdge)
        {
            Member2D = Guard.IsNotNull(member2D, nameof(member2D));
            InternalEdge = Guard.IsNotNull(internalEdge, nameof(internalEdge));
            Edge = -1;
        }

        /// <summary>
        /// Gets or sets the referenced surface.
        /// </summary>
        public StructuralSurfaceMember Member2D { get; set; }

        /// <summary>
        /// Gets or sets the zero-based index of the boundary edge; -1 when an internal edge is referenced.
        /// </summary>
        public int Edge { get; set; }

        /// <summary>
        /// Gets or sets the referenced internal edge; null when a boundary edge is referenced.
        /// </summary>
        public StructuralCurveEdge InternalEdge { get; set; }

        public bool Equals(CurveStructuralReferenceOnEdge other)
        {
            if (other is null)
            {
                return false;
            }

            return ReferenceEquals(this, other)
                   || (Edge == other.Edge && Equals(Member2D, other.Member2D) && Equals(InternalEdge, other.InternalEdge));
        }

        public override bool Equals(object obj) => obj is CurveStructuralReferenceOnEdge other && Equals(other);

        public override int GetHashCode() => Edge;
    }
}
