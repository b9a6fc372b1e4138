/*
 * Represents a curve member made of an ordered list of arbitrary definition segments, and the
 * public constructor requires at least one segment. Setting Segments raises a property-changed
 * notification. Equality combines the base data with an order-sensitive, segment-by-segment
 * comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.StructuralElements
{
    public sealed class StructuralCurveMemberVarying : StructuralAnalysisObjectBase, IEquatable<StructuralCurveMemberVarying>
    {
        private IReadOnlyList<ArbitraryDefinitionSegment> segments;

        private StructuralCurveMemberVarying()
        {}

        public StructuralCurveMemberVarying(Guid id, string name, IReadOnlyList<ArbitraryDefinitionSegment> segments) : base(id, name)
        {
            Guard.IsNotNull(segments, nameof(segments));
            // The guard returns the list it checked, so the assignment goes through the property
            // and raises its notification.
            this.Segments = Guard.HasAtLeastNElements(segments, 1, nameof(segments), null);
        }

        public IReadOnlyList<ArbitraryDefinitionSegment> Segments
        {
            get => this.segments;
            set
            {
                this.segments = value;
                OnPropertyChanged(nameof(Segments));
            }
        }

        public bool Equals(StructuralCurveMemberVarying other)
        {
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            // Handles the identity case here and passes false, so the private overload skips its
            // own reference check.
            if (ReferenceEquals(this, obj))
                return true;

            var other = obj as StructuralCurveMemberVarying;
            return other != null && Equals(other, false);
        }

        private bool Equals(StructuralCurveMemberVarying other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other))
                return true;

            // SequenceEqual requires the same number of segments, in the same order, with each
            // pair equal. The same segments in a different order are not equal.
            return base.Equals(other) && this.Segments.SequenceEqual(other.Segments);
        }

        /// <summary>
        /// Uses only the base hash, which matches Equals because every equal pair already satisfies
        /// base.Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
