using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.Shared.Models.Infrastructure;

namespace ModelExchanger.AnalysisDataModel.Subtypes
{
    /// <summary>
    ///     Defines a structural segment.
    /// </summary>
    /// <seealso cref="IEquatable{ArbitraryDefinitionSegment}" />
    public sealed class ArbitraryDefinitionSegment : IEquatable<ArbitraryDefinitionSegment>
    {
        /// <summary>
        /// Private, so callers must go through a constructor that runs the guards.
        /// </summary>
        private ArbitraryDefinitionSegment()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ArbitraryDefinitionSegment" /> class.
        /// </summary>
        /// <param name="crossSection">The cross section representing a prismatic segment.</param>
        /// <param name="span">The length of the segment [0, 1].</param>
        /// <param name="alignment">The alignment.</param>
        public ArbitraryDefinitionSegment(StructuralCrossSection crossSection, double span, CurveAlignment alignment)
            : this(crossSection, crossSection, span, alignment)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ArbitraryDefinitionSegment" /> class.
        /// </summary>
        /// <param name="crossSectionStart">The cross section at starting vertex of the curve.</param>
        /// <param name="crossSectionEnd">The cross section at end vertex of the curve</param>
        /// <param name="span">The length of the segment [0, 1].</param>
        /// <param name="alignment">The alignment.</param>
        public ArbitraryDefinitionSegment(StructuralCrossSection crossSectionStart,
            StructuralCrossSection crossSectionEnd, double span,
            CurveAlignment alignment)
        {
            // Both sections are required. The single-section constructor passes the same section
            // twice, which gives a prismatic segment.
            CrossSectionBegin = Guard.IsNotNull(crossSectionStart, nameof(crossSectionStart));
            CrossSectionEnd = Guard.IsNotNull(crossSectionEnd, nameof(crossSectionEnd));
            // Alignment must be a defined CurveAlignment member. Span must lie within [0, 1], with
            // both ends allowed. The property setters skip these checks.
            Alignment = Guard.IsDefined(alignment, nameof(alignment));
            Span = Guard.IsInRange(span, 0d, 1d, nameof(span));
        }

        /// <summary>
        ///     Gets or sets the cross section.
        /// </summary>
        /// <value>The cross section.</value>
        public StructuralCrossSection CrossSectionBegin { get; set; }

        /// <summary>
        ///     Gets or sets the cross section.
        /// </summary>
        /// <value>The cross section.</value>
        public StructuralCrossSection CrossSectionEnd { get; set; }

        /// <summary>
        ///     Gets or sets the alignment.
        /// </summary>
        /// <value>The alignment.</value>
        public CurveAlignment Alignment { get; set; }

        /// <summary>
        ///     Gets or sets the length.
        /// </summary>
        /// <value>The span.</value>
        public double Span { get; set; }

        public bool Equals(ArbitraryDefinitionSegment other)
        {
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            var other = obj as ArbitraryDefinitionSegment;
            return other != null && Equals(other, false);
        }

        /// <summary>
        /// Cross sections are compared with their own Equals. Span is compared exactly with no
        /// tolerance, so 0.3 and 0.1 + 0.2 (0.30000000000000004) are not equal.
        /// </summary>
        private bool Equals(ArbitraryDefinitionSegment other, bool checkReference)
        {
            if (checkReference && EquatableHelp.CheckObjectReference(this, other))
                return true;
            if (other is null)
                return false;

            return Equals(CrossSectionBegin, other.CrossSectionBegin) &&
                   Equals(CrossSectionEnd, other.CrossSectionEnd) &&
                   Alignment == other.Alignment &&
                   Span.Equals(other.Span);
        }

        /// <summary>
        /// The hash combines the same four members that Equals compares. Unchecked lets the
        /// multiplication by 397 wrap around instead of throwing.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = CrossSectionBegin != null ? CrossSectionBegin.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (CrossSectionEnd != null ? CrossSectionEnd.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int) Alignment;
                hashCode = (hashCode * 397) ^ Span.GetHashCode();
                return hashCode;
            }
        }
    }
}
