using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.StructuralReferences.Points
{
    /// <summary>
    /// Places a point load on a beam (a <see cref="StructuralCurveMember"/>), at a position given either relative
    /// to the beam length or as an absolute length, measured from <see cref="Origin"/>, and optionally repeated
    /// <see cref="Repeat"/> times with a spacing of the delta.
    /// </summary>
    public sealed class PointStructuralReferenceOnBeam : IPointStructuralReference, IEquatable<PointStructuralReferenceOnBeam>
    {
        private PointStructuralReferenceOnBeam()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PointStructuralReferenceOnBeam"/> class.
        /// </summary>
        /// <param name="referenceMember">The referenced beam.</param>
        public PointStructuralReferenceOnBeam(StructuralCurveMember referenceMember)
        {
            ReferenceMember = Guard.IsNotNull(referenceMember, nameof(referenceMember));
        }

        /// <summary>
        /// Gets or sets the referenced beam.
        /// </summary>
        public StructuralCurveMember ReferenceMember { get; set; }

        /// <summary>
        /// Gets or sets whether the position is relative or absolute.
        /// </summary>
        public CoordinateDefinition CoordinateDefinition { get; set; }

        /// <summary>
        /// Gets or sets the beam end the position is measured from.
        /// </summary>
        public Origin Origin { get; set; }

        /// <summary>
        /// Gets or sets how far the load extends over the beam.
        /// </summary>
        public ExtentOfForceOnBeam Extent { get; set; }

        /// <summary>
        /// Gets or sets how many times the load is placed; 1 places it once.
        /// </summary>
        public int Repeat { get; set; } = 1;

        /// <summary>
        /// Gets or sets the position as a fraction of the beam length (relative definition).
        /// </summary>
        public double? RelativePositionX { get; set; }

        /// <summary>
        /// Gets or sets the position as a length (absolute definition).
        /// </summary>
        public Length? AbsolutePositionX { get; set; }

        /// <summary>
        /// Gets or sets the spacing of repeated loads as a fraction of the beam length (relative definition).
        /// </summary>
        public double? RelativeDeltaX { get; set; }

        /// <summary>
        /// Gets or sets the spacing of repeated loads as a length (absolute definition).
        /// </summary>
        public Length? AbsoluteDeltaX { get; set; }

        public bool Equals(PointStructuralReferenceOnBeam other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Equals(ReferenceMember, other.ReferenceMember)
                   && CoordinateDefinition == other.CoordinateDefinition
                   && Origin == other.Origin
                   && Extent == other.Extent
                   && Repeat == other.Repeat
                   && RelativePositionX.UnitsNetEquals(other.RelativePositionX)
                   && AbsolutePositionX.UnitsNetEquals(other.AbsolutePositionX)
                   && RelativeDeltaX.UnitsNetEquals(other.RelativeDeltaX)
                   && AbsoluteDeltaX.UnitsNetEquals(other.AbsoluteDeltaX);
        }

        public override bool Equals(object obj) => obj is PointStructuralReferenceOnBeam other && Equals(other);

        public override int GetHashCode() => ReferenceMember != null ? ReferenceMember.GetHashCode() : 0;
    }
}
