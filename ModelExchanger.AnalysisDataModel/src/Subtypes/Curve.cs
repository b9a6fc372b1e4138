using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Shared.Models.Interfaces;
using JetBrains.Annotations;

namespace ModelExchanger.AnalysisDataModel.Subtypes
{
    /// <summary>
    /// A curve with at least two ordered nodes and a shape; equality compares nodes pairwise in
    /// order and then the shape.
    /// </summary>
    public sealed class Curve<TCoordinate> : IEquatable<Curve<TCoordinate>>
        where TCoordinate : class, ICoordinate
    {
        private IReadOnlyList<TCoordinate> nodes;

        [UsedImplicitly]
        private Curve() { }

        public Curve(CurveGeometricalShape shape, IReadOnlyList<TCoordinate> nodes)
        {
            Guard.IsDefined(shape, nameof(shape));
            Guard.IsNotNull(nodes, nameof(nodes));
            Guard.HasAtLeastNElements(nodes, 2, nameof(nodes));
            GeometricalShape = shape;
            // The nodes are copied into a new list, so later changes to the caller's list do not
            // reach this curve.
            this.nodes = new List<TCoordinate>(nodes);
        }

        public CurveGeometricalShape GeometricalShape { get; private set; }

        /// <summary>
        /// Never empty after the public constructor, because at least two nodes are required.
        /// </summary>
        public TCoordinate NodeStart => nodes.First();

        public TCoordinate NodeEnd => nodes.Last();

        /// <summary>
        /// Contains nodes on curve. First value is at start and last value is at end. The other values are between these two values.
        /// The curve is created by iteration of this nodes.
        /// </summary>
        public IReadOnlyList<TCoordinate> Nodes
        {
            get => nodes;
            internal set => nodes = value;
        }



        /// <summary>
        /// Updates the Reference to the node because it is technically not possible to update the nodes through the list references.
        /// This would be possible by making the nodes changeable from the outside, which we should not do!
        /// Updates to the ObjectReference are no longer supported as this would cause problems for all mapping classes, e.g. SingleMemberMapping
        /// </summary>
        internal void SetNodes(TCoordinate value, int index)
        {
            throw new ModelExchangerException(
                "It is no longer supported to update object references",
                new NotSupportedException());
        }

        public bool Equals(Curve<TCoordinate> other)
        {
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj))
            {
                return true;
            }
            return obj is Curve<TCoordinate> c && Equals(c, false);
        }

        private bool Equals(Curve<TCoordinate> other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other))
            {
                return true;
            }

            // Curves with a different node count are never equal, even when their shapes match.
            if (other == null || Nodes.Count != other.Nodes.Count)
            {
                return false;
            }

            var allNodesMatches = true;
            for (var i = 0; i < Nodes.Count; i++)
            {
                // Each node's own Equals decides the match, so any tolerance comes from the
                // coordinate type.
                allNodesMatches = allNodesMatches && Nodes[i].Equals(other.Nodes[i]);
            }

            return allNodesMatches && GeometricalShape == other.GeometricalShape;
        }

        private bool CheckObjectReference(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Only the shape and the node count are hashed: nodes compare with their own
                // Equals, which may use a tolerance, so their values cannot be hashed.
                return ((int)GeometricalShape * 397) ^ (nodes != null ? nodes.Count : 0);
            }
        }
    }
}
