/*
 * Builds StructuralCurveMoment objects that reference a beam through
 * CurveStructuralReferenceOnBeam. CreateObject combines the Beam action kind, a fixed magnitude of
 * 1 kN·m per meter and the load case held by the base builder. It wraps the member set by
 * WithMember, or else the default member from StructuralCurveMemberBuilder.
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
    public sealed class StructuralCurveMomentOnBeamBuilder
        : StructuralCurveActionBaseBuilder<StructuralCurveMoment<CurveStructuralReferenceOnBeam>,
            MomentDirection, TorquePerLength, StructuralCurveMomentOnBeamBuilder>
    {
        private StructuralCurveMember referenceMember = StructuralCurveMemberBuilder.Create();

        protected override StructuralCurveMoment<CurveStructuralReferenceOnBeam> CreateObject()
        {
            // The reference is rebuilt from referenceMember on each call, so a WithMember call
            // made between builds changes only the later ones.
            var result = new StructuralCurveMoment<CurveStructuralReferenceOnBeam>(Id, Name,
                CurveForceAction.Beam,
                TorquePerLength.FromKilonewtonMetersPerMeter(1),
                LoadCase, new CurveStructuralReferenceOnBeam(referenceMember));

            return result;
        }


        public StructuralCurveMomentOnBeamBuilder WithMember(StructuralCurveMember member)
        {
            referenceMember = member;
            return this;
        }
    }
}
