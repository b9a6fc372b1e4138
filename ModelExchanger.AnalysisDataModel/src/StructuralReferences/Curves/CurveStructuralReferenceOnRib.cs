using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.StructuralReferences.Curves
{
    /// <summary>
    /// Places a curve load on a rib (a <see cref="StructuralCurveMemberRib"/>).
    /// </summary>
    public sealed class CurveStructuralReferenceOnRib : ICurveStructuralReference, IEquatable<CurveStructuralReferenceOnRib>
    {
        private CurveStructuralReferenceOnRib()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CurveStructuralReferenceOnRib"/> class.
        /// </summary>
        /// <param name="referenceMember">The referenced StructuralCurveMemberRib.</param>
        public CurveStructuralReferenceOnRib(StructuralCurveMemberRib referenceMember)
        {
            ReferenceMember = Guard.IsNotNull(referenceMember, nameof(referenceMember));
        }

        /// <summary>
        /// Gets or sets the referenced StructuralCurveMemberRib.
        /// </summary>
        public StructuralCurveMemberRib ReferenceMember { get; set; }

        public bool Equals(CurveStructuralReferenceOnRib other)
        {
            if (other is null)
            {
                return false;
            }

            return ReferenceEquals(this, other) || Equals(ReferenceMember, other.ReferenceMember);
        }

        public override bool Equals(object obj) => obj is CurveStructuralReferenceOnRib other && Equals(other);

        public override int GetHashCode() => ReferenceMember != null ? ReferenceMember.GetHashCode() : 0;
    }
}
