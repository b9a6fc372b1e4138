/*
 * Builds a point moment attached to a structural point connection. Id, Name, Value and LoadCase
 * come from the base builder; this class adds only the node and wraps it in a point reference when
 * CreateModelObject runs. WithNode can replace the default node at any time before building.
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
    /// <summary>
    /// Point moment attached to a structural point connection.
    /// </summary>
    public class StructuralPointMomentOnEdgeBuilder : StructuralPointMomentBaseBuilder<StructuralPointMoment<PointStructuralReferenceOnPoint>, StructuralPointMomentOnEdgeBuilder>
    {
        /// <summary>
        /// The field initializer runs once per builder instance, so the default node is set up with
        /// the builder and stays until WithNode replaces it.
        /// </summary>
        private StructuralPointConnection _node = BuilderBase<StructuralPointConnection, StructuralPointConnectionBuilder>.Create();

        public StructuralPointMomentOnEdgeBuilder WithNode(StructuralPointConnection node)
        {
            _node = node;
            return this;
        }

        /// <summary>
        /// The moment is referenced to the node held by this builder, applied FromPoint.
        /// </summary>
        protected override StructuralPointMoment<PointStructuralReferenceOnPoint> CreateModelObject()
        {
            // The node is wrapped at build time, so a later WithNode affects only builds made
            // after it.
            return new StructuralPointMoment<PointStructuralReferenceOnPoint>(Id, Name, PointForceAction.OnNode, Value, LoadCase,
                new PointStructuralReferenceOnPoint(_node));
        }
    }
}
