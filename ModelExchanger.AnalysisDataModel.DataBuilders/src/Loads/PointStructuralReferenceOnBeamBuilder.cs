/*
 * Builds PointStructuralReferenceOnBeam instances that point at one beam and carry fixed relative
 * placement settings. WithBeam replaces that beam before CreateModel reads it.
 */
using UnitsNet;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    public class PointStructuralReferenceOnBeamBuilder : BuilderBase<PointStructuralReferenceOnBeam, PointStructuralReferenceOnBeamBuilder>
    {
        /// <summary>
        /// Created once per builder instance, so every model built without WithBeam refers to this
        /// same member object.
        /// </summary>
        private StructuralCurveMember _beam = BuilderBase<StructuralCurveMember, StructuralCurveMemberBuilder>.Create();

        protected override string NamePrefix { get; } = "LC";

        protected override PointStructuralReferenceOnBeam CreateModel()
        {
             // Only the beam comes from builder state, and Id and Name are not passed. The
             // absolute fields stay null alongside the Relative coordinate definition.
             return new PointStructuralReferenceOnBeam(_beam)
            {
                AbsoluteDeltaX = null,
                AbsolutePositionX = null,
                RelativeDeltaX = 0.2,
                RelativePositionX = 0.0,
                Repeat = 3,
                CoordinateDefinition = CoordinateDefinition.Relative,
                Extent = ExtentOfForceOnBeam.Full
            };
        }

        public PointStructuralReferenceOnBeamBuilder WithBeam(StructuralCurveMember beam)
        {
            _beam = beam;
            return this;
        }
    }
}
