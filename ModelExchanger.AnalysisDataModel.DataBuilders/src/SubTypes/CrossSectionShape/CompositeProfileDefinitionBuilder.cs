/*
 * Builds a CompositeProfileDefinition from a name and a list of polygon definitions, using three
 * generated polygons unless WithPolygonDefinitions supplies another list.
 */
using System.Collections.Generic;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes.CrossSectionShape
{
    public sealed class CompositeProfileDefinitionBuilder : BuilderBase<CompositeProfileDefinition,CompositeProfileDefinitionBuilder>
    {
        IReadOnlyList<PolygonDefinition> polygonDefinitions = BuilderBase<PolygonDefinition, PolygonDefinitionBuilder>.QuickCreate(3);

        protected override string NamePrefix => "GEN";

        protected override CompositeProfileDefinition CreateModel()
        {
            // Only Name and the polygon list reach the constructor, and the list is passed as
            // stored, with the same reference the caller gave.
            return new CompositeProfileDefinition(
               Name,
                polygonDefinitions);
        }

        public CompositeProfileDefinitionBuilder WithPolygonDefinitions(IReadOnlyList<PolygonDefinition> value) { polygonDefinitions = value; return this; }
    }
}
