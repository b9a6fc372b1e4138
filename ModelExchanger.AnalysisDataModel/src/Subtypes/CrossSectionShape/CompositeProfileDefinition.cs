/*
 * Holds a named cross-section made of one or more polygon definitions, with value equality on the
 * name and the ordered polygon list. The public constructor requires a non-blank name and at least
 * one polygon, while the internal constructor and setters leave both unchecked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Interfaces;

namespace ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape
{
    public sealed class CompositeProfileDefinition : IEquatable<CompositeProfileDefinition>, IHasName, IAnalysisModelSubtype
    {
        internal CompositeProfileDefinition()
        {
        }

        public CompositeProfileDefinition(string name, IReadOnlyList<PolygonDefinition> polygonDefinitions)
        {
            Name = Guard.IsNotNullOrWhiteSpace(name, nameof(name));
            // The null check runs before the count check, so the count check never sees null; an
            // empty list is rejected.
            PolygonDefinitions = Guard.HasAtLeastNElements(Guard.IsNotNull(polygonDefinitions, nameof(polygonDefinitions)), 1, nameof(polygonDefinitions));
        }

        public string Name { get; internal set; }

        public IReadOnlyList<PolygonDefinition> PolygonDefinitions { get; internal set; }

        public override string ToString()
        {
            // Polygons are numbered from 1, so a name P with two polygons gives "P,
            // 1:<first>,2:<second>".
            return Name + ", " + string.Join(",", PolygonDefinitions.Select((value, index) => (index + 1) + ":" + value.ToString()));
        }

        public bool Equals(CompositeProfileDefinition other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Names compare ordinally and case-sensitively, and polygons must match pairwise in
            // the same order, so a reordered list is unequal.
            return string.Equals(Name, other.Name) && PolygonDefinitions.SequenceEqual(other.PolygonDefinitions);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is CompositeProfileDefinition other && Equals(other);
        }

        public override int GetHashCode()
        {
            // Hashing only the name stays consistent with Equals, since equal instances share a
            // name.
            return Name.GetHashCode();
        }
    }
}
