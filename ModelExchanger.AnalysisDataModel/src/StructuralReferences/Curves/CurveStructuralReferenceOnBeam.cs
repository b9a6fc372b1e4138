using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.StructuralReferences.Curves
{
    /// <summary>
    /// Places a curve load on a beam (a <see cref="StructuralCurveMember"/>).
    /// </summary>
    public sealed class CurveStructuralReferenceOnBeam : ICurveStructuralReference, IEquatable<CurveStructuralReferenceOnBeam>
    {
        private CurveStructuralReferenceOnBeam()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CurveStructuralReferenceOnBeam"/> class.
        /// </summary>
        /// <param name="referenceMember">The referenced StructuralCurveMember.</param>
        public CurveStructuralReferenceOnBeam(StructuralCurveMember referenceMember)
        {
            ReferenceMember = Guard.IsNotNull(referenceMember, nameof(referenceMember));
        }

        /// <summary>
        /// Gets or sets the referenced StructuralCurveMember.
        /// </summary>
        public StructuralCurveMember ReferenceMember { get; set; }

        public bool Equals(CurveStructuralReferenceOnBeam other)
        {
            if (other is null)
            {
                return false;
            }

            return ReferenceEquals(this, other) || Equals(ReferenceMember, other.ReferenceMember);
        }

        public override bool Equals(object obj) => obj is CurveStructuralReferenceOnBeam other && Equals(other);

        public override int GetHashCode() => ReferenceMember != null ? ReferenceMember.GetHashCode() : 0;
    }
}
