/*
 * Builds StructuralCurveMoment objects that reference a rib through CurveStructuralReferenceOnRib.
 * The rib is the one given to WithRib, or else a default one from StructuralCurveMemberRibBuilder.
 * The moment has the Rib action kind, a fixed magnitude of 1 kN·m per meter and the load case held
 * by the base builder.
 */
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.DataBuilders.Loads.Base;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    public sealed class StructuralCurveMomentOnRibBuilder : StructuralCurveActionBaseBuilder<StructuralCurveMoment<CurveStructuralReferenceOnRib>, MomentDirection, TorquePerLength, StructuralCurveMomentOnRibBuilder>
    {
        private StructuralCurveMemberRib rib = StructuralCurveMemberRibBuilder.Create();

        protected override StructuralCurveMoment<CurveStructuralReferenceOnRib> CreateObject()
        {
            // Each call creates a new CurveStructuralReferenceOnRib around the rib held at that
            // moment.
            var result = new StructuralCurveMoment<CurveStructuralReferenceOnRib>(Id, Name,
                CurveForceAction.Rib,
                TorquePerLength.FromKilonewtonMetersPerMeter(1),
                LoadCase, new CurveStructuralReferenceOnRib(rib));

            return result;
        }


        public StructuralCurveMomentOnRibBuilder WithRib(StructuralCurveMemberRib rib)
        {
            this.rib = rib;
            return this;
        }
    }
}
