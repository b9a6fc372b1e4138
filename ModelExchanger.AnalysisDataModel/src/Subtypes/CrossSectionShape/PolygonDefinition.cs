using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor;
using GarveNor.CodeContracts;
using Infrastructure.Geometry.Core;
using ModelExchanger.AnalysisDataModel.Interfaces;

namespace ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape
{
    /// <summary>
    /// Definition of a polygon with a link to a material
    /// </summary>
    /// <typeparam name="TMaterialReference">The type of the material reference.</typeparam>
    public class PolygonDefinition<TMaterialReference>
        : IEquatable<PolygonDefinition<TMaterialReference>>
        where TMaterialReference : class, IHasName, IHasId
    {
        /// <summary>
        /// Parameterless constructor skips the material and point checks, so Material or Points may
        /// stay null until the internal setters assign them.
        /// </summary>
        internal PolygonDefinition()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PolygonDefinition{TMaterialReference}"/> class.
        /// </summary>
        /// <param name="material">The material.</param>
        /// <param name="points">The points.</param>
        public PolygonDefinition(TMaterialReference material, IReadOnlyList<Point2D> points)
        {
            Material = material.IsNotNull(nameof(material));
            // Three points is the fewest that can enclose an area; fewer are rejected.
            Points = points.IsNotNull(nameof(points)).HasAtLeastNElements(3, nameof(points));
        }

        /// <summary>
        /// Gets or sets the material.
        /// </summary>
        /// <value>The material.</value>
        public TMaterialReference Material { get; internal set; }

        /// <summary>
        /// Gets the points.
        /// </summary>
        /// <value>The points.</value>
        public IReadOnlyList<Point2D> Points { get; internal set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString() => Material.Name + "-[" + string.Join("|", Points) + "]";

        /// <summary>
        /// Point order matters, so the same outline started at another vertex or traced the other
        /// way round is unequal.
        /// </summary>
        public bool Equals(PolygonDefinition<TMaterialReference> other)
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

            // Material uses its own Equals, which may be reference equality unless the material
            // type overrides it.
            return Material.Equals(other.Material) && Points.SequenceEqual(other.Points);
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

            return obj is PolygonDefinition<TMaterialReference> other && Equals(other);
        }

        public override int GetHashCode()
        {
            var hashCode = Material.GetHashCode();
            // Folds each point into the material hash with multiplier 31, keeping order
            // significant: material hash 1 with point hashes 2 then 3 gives (1*31+2)*31+3 = 1026.
            // Overflow may wrap silently in an unchecked context.
            return Points.Aggregate(hashCode, (current, foo) => current * 31 + foo.GetHashCode());
        }
    }
}
