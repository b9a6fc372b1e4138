using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Interfaces;

namespace ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape
{
    /// <summary>
    /// Composed profile section defined by the objects of your model.
    /// </summary>
    public sealed class CompositeProfileDefinition<TMaterialReference> 
        : IHasName, IEquatable<CompositeProfileDefinition<TMaterialReference>>, IAnalysisModelSubtype
        where TMaterialReference : class, IHasName, IHasId
    {
        /// <summary>
        /// Parameterless constructor skips the name and polygon checks, so instances built through
        /// it can hold a null name or list until the internal setters fill them in.
        /// </summary>
        internal CompositeProfileDefinition()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CompositeProfileDefinition{TMaterialReference}"/> class.
        /// </summary>
        public CompositeProfileDefinition(string name, IReadOnlyList<PolygonDefinition<TMaterialReference>> polygonDefinitions)
        {
            Name = name.IsNotNullOrWhiteSpace(nameof(name));
            // At least one polygon is required; an empty list is rejected here, not later when the
            // profile is printed or compared.
            PolygonDefinitions = polygonDefinitions.IsNotNull(nameof(polygonDefinitions)).HasAtLeastNElements(1, nameof(polygonDefinitions));
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Gets the polygon definitions.
        /// </summary>
        public IReadOnlyList<PolygonDefinition<TMaterialReference>> PolygonDefinitions { get; internal set; }
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
            => Name + ", " + string.Join(",", PolygonDefinitions.Select((value, index) => (index + 1).ToString() + ":" + value.ToString()));

        /// <summary>
        /// Name comparison is ordinal and case-sensitive, and polygons must match in the same
        /// order, so a reordered but otherwise identical list is unequal.
        /// </summary>
        public bool Equals(CompositeProfileDefinition<TMaterialReference> other)
        {
            if (other is null)
            {
                return false;
            }

            // check whether the compared object references the same data
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return string.Equals(Name, other.Name)
                   && PolygonDefinitions.SequenceEqual(other.PolygonDefinitions);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            // check whether the compared object references the same data
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is CompositeProfileDefinition<TMaterialReference> other && Equals(other);
        }

        /// <summary>
        /// Hashes the name only, so profiles that differ just in polygons share a hash; still
        /// consistent with Equals, since equal profiles always have equal names.
        /// </summary>
        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }
    }
}
