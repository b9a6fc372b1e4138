namespace ModelExchanger.AnalysisDataModel.StructuralElements
{
    using System;
    using System.Collections.Generic;

    using GarveNor.CodeContracts;

    using JetBrains.Annotations;

    using ModelExchanger.AnalysisDataModel.Base;
    using ModelExchanger.AnalysisDataModel.Interfaces;
    using ModelExchanger.AnalysisDataModel.Subtypes;
    using ModelExchanger.Shared.Models.Infrastructure;

    /// <summary>
    /// Curve edge object of a 2D member.
    /// </summary>
    [PublicAPI]
    public sealed class StructuralCurveEdge : StructuralAnalysisObjectBase, IStructuralElementAnalysisObject, IEquatable<StructuralCurveEdge>, IHasParentId
    {
        private StructuralSurfaceMember member2D;

        private IReadOnlyList<Curve<StructuralPointConnection>> segments;

        private Guid? parentId;

        /// <summary>
        /// Leaves Member2D and Segments null and ParentId unset; only the public constructor
        /// enforces the guards below.
        /// </summary>
        private StructuralCurveEdge()
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="StructuralCurveEdge" />.
        /// </summary>
        /// <param name="id">The analysis object id.</param>
        /// <param name="name">The analysis object name</param>
        /// <param name="member2D">Reference to a 2D member object.</param>
        /// <param name="segments">Reference to the polylines referenced to the previous reference node.</param>
        public StructuralCurveEdge(Guid id, string name, StructuralSurfaceMember member2D, IReadOnlyList<Curve<StructuralPointConnection>> segments)
            : base(id, name)
        {
            Guard.IsNotNull(member2D, nameof(member2D));
            Guard.IsNotNull(segments, nameof(segments));
            // An edge needs at least one segment, but the property setters do not repeat these
            // checks, so later assignments are not validated.
            Guard.HasAtLeastNElements(segments, 1, nameof(segments));

            this.Member2D = member2D;
            this.Segments = segments;
        }

        /// <summary>
        /// The reference to the parent 2D member.
        /// </summary>
        public StructuralSurfaceMember Member2D
        {
            get => this.member2D;
            set
            {
                this.member2D = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the segments of the edge.
        /// </summary>
        public IReadOnlyList<Curve<StructuralPointConnection>> Segments
        {
            get => this.segments;
            set
            {
                this.segments = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// The reference to the analysis model.
        /// </summary>
        public Guid? ParentId
        {
            get => this.parentId;
            set
            {
                this.parentId = value;
                this.OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public bool Equals(StructuralCurveEdge other)
        {
            return this.Equals(other, true);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (this.CheckObjectReference(obj))
            {
                return true;
            }

            // The reference check has already run here, so the private overload is told to skip
            // it.
            return obj is StructuralCurveEdge other && this.Equals(other, false);
        }

        private bool Equals(StructuralCurveEdge other, bool checkReference)
        {
            if (checkReference && this.CheckObjectReference(other))
            {
                return true;
            }

            if (other is null)
            {
                return false;
            }

            if (!this.Segments.EqualIEnumerable(other.Segments))
            {
                return false;
            }

            // Starts false for an empty list, so an edge with no segments never equals another
            // edge by value; otherwise every segment must equal the one at the same index in the
            // other edge.
            var nodesEqual = this.Segments.Count > 0;
            for (int index = 0; index < this.Segments.Count; index++)
            {
                nodesEqual = nodesEqual && this.Segments[index].Equals(other.Segments[index]);
            }

            return base.Equals(other)
                   && Equals(this.Member2D, other.Member2D)
                   && nodesEqual
                   && Equals(this.ParentId, other.ParentId);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes only base state; because Equals also requires base.Equals, equal edges keep
            // equal hashes while the mutable properties change.
            return base.GetHashCode();
        }
    }
}
