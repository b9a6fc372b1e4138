/*
 * Builds a point force applied at a structural node, as a StructuralPointAction with a
 * PointStructuralReferenceOnPoint and the OnNode action kind. StructuralPointActionBaseBuilder
 * supplies the value, load case, id and name.
 */
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.Loads.Base;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    public class StructuralPointActionOnEdgeBuilder : StructuralPointActionBaseBuilder<StructuralPointAction<PointStructuralReferenceOnPoint>, StructuralPointActionOnEdgeBuilder>
    {
        /// <summary>
        /// Without WithNode, each builder instance creates its own default node through that node's
        /// builder, so Build works with no other calls.
        /// </summary>
        private StructuralPointConnection _node = BuilderBase<StructuralPointConnection, StructuralPointConnectionBuilder>.Create();

        public StructuralPointActionOnEdgeBuilder WithNode(StructuralPointConnection node)
        {
            _node = node;
            return this;
        }

        protected override StructuralPointAction<PointStructuralReferenceOnPoint> CreateSpecificModel()
        {
            return new StructuralPointAction<PointStructuralReferenceOnPoint>(Id, Name, Value, LoadCase, PointForceAction.OnNode, new PointStructuralReferenceOnPoint(_node));
        }
    }
}
