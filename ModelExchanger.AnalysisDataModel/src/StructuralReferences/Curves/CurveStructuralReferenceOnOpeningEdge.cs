using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.StructuralReferences.Curves
{
    /// <summary>
    /// Places a curve load on an edge of an opening (a <see cref="StructuralSurfaceMemberOpening"/>).
    /// </summary>
    public sealed class CurveStructuralReferenceOnOpeningEdge : ICurveStructuralReference, IEquatable<CurveStructuralReferenceOnOpeningEdge>
    {
        private CurveStructuralReferenceOnOpeningEdge()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CurveStructuralReferenceOnOpeningEdge"/> class.
        /// </summary>
        /// <param name="opening">The referenced StructuralSurfaceMemberOpening.</param>
        /// <param name="edge">The zero-based index of the edge.</param>
        public CurveStructuralReferenceOnOpeningEdge(StructuralSurfaceMemberOpening opening, int edge)
        {
            Opening = Guard.IsNotNull(opening, nameof(opening));
            Edge = edge;
        }

        /// <summary>
        /// Gets or sets the referenced StructuralSurfaceMemberOpening.
        /// </summary>
        public StructuralSurfaceMemberOpening Opening { get; set; }

        /// <summary>
        /// Gets or sets the zero-based index of the edge.
        /// </summary>
        public int Edge { get; set; }

        public bool Equals(CurveStructuralReferenceOnOpeningEdge other)
        {
            if (other is null)
            {
                return false;
            }

            return ReferenceEquals(this, other) || (Edge == other.Edge && Equals(Opening, other.Opening));
        }

        public override bool Equals(object obj) => obj is CurveStructuralReferenceOnOpeningEdge other && Equals(other);

        public override int GetHashCode() => Edge;
    }
}
