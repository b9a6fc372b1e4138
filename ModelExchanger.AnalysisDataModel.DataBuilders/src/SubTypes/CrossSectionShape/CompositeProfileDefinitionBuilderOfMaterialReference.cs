/*
 * Assembles a composite cross-section profile from a name and a list of polygon definitions, with
 * the setter returning the builder so calls chain. The polygon list starts filled by the polygon
 * builder, which draws each default material from TBuilder, so a build with no setter calls still
 * yields a populated profile.
 */
using System.Collections.Generic;
using GarveNor;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes.CrossSectionShape
{
    public sealed class CompositeProfileDefinitionBuilder<TMaterialReference, TBuilder> : BuilderBase<CompositeProfileDefinition<TMaterialReference>, CompositeProfileDefinitionBuilder<TMaterialReference, TBuilder>>
        where TMaterialReference : class, IHasName, IHasId
        where TBuilder : BuilderBase<TMaterialReference, TBuilder>, new()
    {
        protected override string NamePrefix => "GEN";

        protected override CompositeProfileDefinition<TMaterialReference> CreateModel()
        {
            // Reads the fields when the model is built, so WithPolygonDefinitions must be called
            // before that to take effect.
            return new CompositeProfileDefinition<TMaterialReference>(Name, polygonDefinitions);
        }

        private IReadOnlyList<PolygonDefinition<TMaterialReference>> polygonDefinitions = BuilderBase<PolygonDefinition<TMaterialReference>, PolygonDefinitionBuilder<TMaterialReference, TBuilder>>.QuickCreate(3, 1);
        public CompositeProfileDefinitionBuilder<TMaterialReference, TBuilder> WithPolygonDefinitions(IReadOnlyList<PolygonDefinition<TMaterialReference>> value) { polygonDefinitions = value; return this; }
    }
}
