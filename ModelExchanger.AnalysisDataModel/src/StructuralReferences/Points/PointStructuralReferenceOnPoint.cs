using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.StructuralReferences.Points
{
    /// <summary>
    /// Places a point load on a node (a <see cref="StructuralPointConnection"/>).
    /// </summary>
    public sealed class PointStructuralReferenceOnPoint : IPointStructuralReference, IEquatable<PointStructuralReferenceOnPoint>
    {
        private PointStructuralReferenceOnPoint()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PointStructuralReferenceOnPoint"/> class.
        /// </summary>
        /// <param name="referenceNode">The referenced StructuralPointConnection.</param>
        public PointStructuralReferenceOnPoint(StructuralPointConnection referenceNode)
        {
            ReferenceNode = Guard.IsNotNull(referenceNode, nameof(referenceNode));
        }

        /// <summary>
        /// Gets or sets the referenced StructuralPointConnection.
        /// </summary>
        public StructuralPointConnection ReferenceNode { get; set; }

        public bool Equals(PointStructuralReferenceOnPoint other)
        {
            if (other is null)
            {
                return false;
            }

            return ReferenceEquals(this, other) || Equals(ReferenceNode, other.ReferenceNode);
        }

        public override bool Equals(object obj) => obj is PointStructuralReferenceOnPoint other && Equals(other);

        public override int GetHashCode() => ReferenceNode != null ? ReferenceNode.GetHashCode() : 0;
    }
}
