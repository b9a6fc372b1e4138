using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Libraries;

namespace ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape
{
    /// <summary>
    /// Definition of a polygon of a cross-section made of a <see cref="StructuralMaterial"/>.
    /// </summary>
    public sealed class PolygonDefinition : PolygonDefinition<StructuralMaterial>
    {
        internal PolygonDefinition()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PolygonDefinition"/> class.
        /// </summary>
        /// <param name="material">The material.</param>
        /// <param name="points">The points, at least three.</param>
        public PolygonDefinition(StructuralMaterial material, IReadOnlyList<Point2D> points)
            : base(material, points)
        {
        }
    }
}
