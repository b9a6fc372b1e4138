using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.StructuralReferences.Curves
{
    /// <summary>
    /// Places a curve load on an edge of a subregion (a <see cref="StructuralSurfaceMemberRegion"/>).
    /// </summary>
    public sealed class CurveStructuralReferenceOnSubregionEdge : ICurveStructuralReference, IEquatable<CurveStructuralReferenceOnSubregionEdge>
    {
        private CurveStructuralReferenceOnSubregionEdge()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CurveStructuralReferenceOnSubregionEdge"/> class.
        /// </summary>
        /// <param name="subregion">The referenced StructuralSurfaceMemberRegion.</param>
        /// <param name="edge">The zero-based index of the edge.</param>
        public CurveStructuralReferenceOnSubregionEdge(StructuralSurfaceMemberRegion subregion, int edge)
        {
            Subregion = Guard.IsNotNull(subregion, nameof(subregion));
            Edge = edge;
        }

        /// <summary>
        /// Gets or sets the referenced StructuralSurfaceMemberRegion.
        /// </summary>
        public StructuralSurfaceMemberRegion Subregion { get; set; }

        /// <summary>
        /// Gets or sets the zero-based index of the edge.
        /// </summary>
        public int Edge { get; set; }

        public bool Equals(CurveStructuralReferenceOnSubregionEdge other)
        {
            if (other is null)
            {
                return false;
            }

            return ReferenceEquals(this, other) || (Edge == other.Edge && Equals(Subregion, other.Subregion));
        }

        public override bool Equals(object obj) => obj is CurveStructuralReferenceOnSubregionEdge other && Equals(other);

        public override int GetHashCode() => Edge;
    }
}
