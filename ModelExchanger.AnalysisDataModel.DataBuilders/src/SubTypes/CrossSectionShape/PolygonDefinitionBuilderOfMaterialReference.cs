/*
 * Assembles one cross-section polygon from a material reference and a list of 2D points. Both
 * start with generated defaults, the material from TBuilder and the points from the point builder,
 * and each setter replaces one value and returns the builder for chaining.
 */
using System.Collections.Generic;
using GarveNor;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes.CrossSectionShape
{
    public class PolygonDefinitionBuilder<TMaterialReference, TBuilder> : BuilderBase<PolygonDefinition<TMaterialReference>, PolygonDefinitionBuilder<TMaterialReference,TBuilder>>
        where TMaterialReference : class, IHasName, IHasId
        where TBuilder : BuilderBase<TMaterialReference, TBuilder>, new()
    {
        protected override string NamePrefix => "POL";

        protected override PolygonDefinition<TMaterialReference> CreateModel()
        {
            return new PolygonDefinition<TMaterialReference>(material, points);
        }

        /// <summary>
        /// The new() constraint on TBuilder lets this default be made for any material type; it is
        /// created for each builder instance, even if WithMaterial later replaces it.
        /// </summary>
        private TMaterialReference material = BuilderBase<TMaterialReference, TBuilder>.Create();
        public PolygonDefinitionBuilder<TMaterialReference, TBuilder> WithMaterial(TMaterialReference value) { material = value; return this; }

        private IReadOnlyList<Point2D> points = BuilderBase<Point2D, Point2DBuilder>.QuickCreate(4, 1);
        public PolygonDefinitionBuilder<TMaterialReference, TBuilder> WithPoints(IReadOnlyList<Point2D> value) { points = value; return this; }
    }
}
