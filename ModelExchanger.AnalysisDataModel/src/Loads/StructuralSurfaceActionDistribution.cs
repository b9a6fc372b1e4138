using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Infrastructure;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    /// <summary>Structural surface acting on distribution.</summary>
    public sealed class StructuralSurfaceActionDistribution : StructuralAnalysisObjectBase, IEquatable<StructuralSurfaceActionDistribution>, ILoadAnalysisObject
    {
        #region fields

        private SurfaceActionDistributionType type;
        private IReadOnlyList<Curve<StructuralPointConnection>> edges;
        private SurfaceActionDistributionTo distributionTo;
        /// <summary>
        /// Default local axes: type XByVector with the vector (1 m, 0, 0), so X points along the
        /// global X axis unless it is replaced.
        /// </summary>
        private LCSAdjustment<Member2DLCSType> lcsAdjustment = new LCSAdjustment<Member2DLCSType>(Member2DLCSType.XByVector) { X = Length.FromMeters(1), Y = Length.Zero, Z = Length.Zero };
        /// <summary>
        /// By default the layer name is the class name.
        /// </summary>
        private string layer = nameof(StructuralSurfaceActionDistribution);
        private IReadOnlyList<StructuralCurveMember> members1D = Array.Empty<StructuralCurveMember>();

        #endregion fields

        #region constructors

        private StructuralSurfaceActionDistribution()
        {
        }

        /// <summary>Constructor with all necessary parameters.</summary>
        /// <param name="id">The unique identifier for StructuralSurfaceActionDistribution</param>
        /// <param name="name">Internal name of StructuralSurfaceActionDistribution</param>
        /// <param name="type">Type of action (assigned to edges or area)</param>
        /// <param name="edges"> Edges of distribution, in case the position Assigment to edges is used.</param>
        /// <param name="distributionTo">Distribution to edges or area</param>
        public StructuralSurfaceActionDistribution(
            Guid id,
            string name,
            SurfaceActionDistributionType type,
            IReadOnlyList<Curve<StructuralPointConnection>> edges,
            SurfaceActionDistributionTo distributionTo) : base(id, name)
        {
            Type = Guard.IsDefined(type, nameof(type));
            // At least one edge is required; an empty list is rejected here even though the Edges
            // setter accepts one later.
            Guard.HasAtLeastNElements(edges, 1, nameof(edges));
            Edges = Guard.IsNotNull(edges, nameof(edges));
            DistributionTo = Guard.IsDefined(distributionTo, nameof(distributionTo));
        }
        #endregion constructors

        #region properties
        /// <summary>Type of action (assigned to edges or area)</summary>
        public SurfaceActionDistributionType Type
        {
            get => type;
            set
            {
                type = value;
                OnPropertyChanged(nameof(Type));
            }
        }

        /// <summary>Edges of distribution, in case the position Assigment to edges is used.</summary>
        public IReadOnlyList<Curve<StructuralPointConnection>> Edges
        {
            get => edges;
            set
            {
                edges = value;
                OnPropertyChanged(nameof(Edges));
            }
        }

        /// <summary>Distribution to edges or area</summary>
        public SurfaceActionDistributionTo DistributionTo
        {
            get => distributionTo;
            set
            {
                distributionTo = value;
                OnPropertyChanged(nameof(DistributionTo));
            }
        }

        /// <summary>LCS LCS Adjustment.</summary>
        public LCSAdjustment<Member2DLCSType> LCSAdjustment
        {
            get => lcsAdjustment;
            set
            {
                lcsAdjustment = value;
                OnPropertyChanged(nameof(LCSAdjustment));
            }
        }

        /// <summary>Name of layer in which the loading is displayed.</summary>
        public string Layer
        {
            get => layer;
            set
            {
                layer = value;
                OnPropertyChanged(nameof(Layer));
            }
        }

        /// <summary>Defined 1D members where are surface load applied.</summary>
        public IReadOnlyList<StructuralCurveMember> Members1D
        {
            get => members1D;
            set
            {
                members1D = value;
                OnPropertyChanged(nameof(Members1D));
            }
        }
        #endregion properties

        #region methods
        /// <summary>
        /// The null-forgiving operator lets a null list through, so Members1D can become null after
        /// this call even though its default is an empty array.
        /// </summary>
        internal void SetMembers1D(IReadOnlyList<StructuralCurveMember>? oneDMembers) => Members1D = oneDMembers!;

        /// <summary>
        /// Implements the <see cref="IEquatable{T}"/> interface. Check equality by public properties.
        /// </summary>
        /// <param name="other">The other model to compare.</param>
        /// <returns>Equality result.</returns>
        public bool Equals(StructuralSurfaceActionDistribution? other) => Equals(other, true);

        /// <summary>
        /// Overriden Equals method. Check if object is StructuralSurfaceActionDistribution and has same reference or same parameters.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>Equality result.</returns>
        public override bool Equals(object? obj)
        {
            if (this.CheckObjectReference(obj)) return true;
            return obj is StructuralSurfaceActionDistribution model && this.Equals(model, false);
        }

        private bool Equals(StructuralSurfaceActionDistribution? other, bool checkReference)
        {
            // The reference shortcut is skipped when called from Equals(object), which has already
            // checked the reference itself.
            if (checkReference && CheckObjectReference(other)) return true;
            if (other is null) return false;

            // Edge lists must match element by element before the rest is compared; a mismatch
            // returns false at once without evaluating the remaining properties.
            if (!Edges.EqualIEnumerable(other.Edges))
                return false;

            // Ordered comparison: the same edges in a different order make the two distributions
            // unequal.
            var edges = this.Edges.SequenceEqual(other.Edges);

            // Members1D is compared the same way as edges, so a differing member list stops the
            // comparison early.
            if (!Members1D.EqualIEnumerable(other.Members1D))
                return false;

            return
                base.Equals(other) &&
                Type == other.Type &&
                edges &&
                DistributionTo == other.DistributionTo &&
                Equals(LCSAdjustment, other.LCSAdjustment) &&
                string.Equals(Layer, other.Layer) &&
                Members1D.SequenceEqual(other.Members1D);
        }

        /// <summary>Returns the hash code for this model.</summary>
        /// <returns>A hash code for the current model.</returns>
        public override int GetHashCode() => base.GetHashCode();
        #endregion methods
    }
}
