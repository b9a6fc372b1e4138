/*
 * Builds StructuralCurveAction loads that act along a beam member, on top of a base builder that
 * supplies Id, Name, LoadCase and the value, direction and distribution setters. CreateObject
 * combines that inherited state with the member, direction vectors and eccentricities held here.
 * WithDirectionVector switches the base into vector mode and stores all six components in one
 * call.
 */
using UnitsNet;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using ModelExchanger.AnalysisDataModel.DataBuilders.Loads.Base;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    public sealed class StructuralCurveActionOnBeamBuilder :
        StructuralCurveActionBaseBuilder<StructuralCurveAction<CurveStructuralReferenceOnBeam>, ActionDirection, ForcePerLength, StructuralCurveActionOnBeamBuilder>
    {
        /// <summary>
        /// Default member created once per builder; each build wraps this same member in a new
        /// CurveStructuralReferenceOnBeam.
        /// </summary>
        private StructuralCurveMember _referenceMember = BuilderBase<StructuralCurveMember, StructuralCurveMemberBuilder>.Create();

        public StructuralCurveActionOnBeamBuilder WithMember(
            StructuralCurveMember member)
        {
            _referenceMember = member;
            return this;
        }
        
        protected override StructuralCurveAction<CurveStructuralReferenceOnBeam> CreateObject()
        {
            // The constructor always receives a 2 kN/m value and the Beam action. The direction
            // vectors and eccentricities come from this builder's fields.
            return new StructuralCurveAction<CurveStructuralReferenceOnBeam>(
                Id,
                Name,
                CurveForceAction.Beam,
                ForcePerLength.FromKilonewtonsPerMeter(2),
                LoadCase,
                new CurveStructuralReferenceOnBeam(_referenceMember)
            )
            {
                DirectionVectorX = directionX,
                DirectionVectorY = directionY,
                DirectionVectorZ = directionZ,

                DirectionVectorX2 = directionX2,
                DirectionVectorY2 = directionY2,
                DirectionVectorZ2 = directionZ2,
                
                // Default eccentricity Ey and Ez of a new uniform load on a beam is 0
                EccentricityEy = eccentricityEy,
                EccentricityEz = eccentricityEz
            };
        }

        /// <summary>
        /// Changed only through WithEccentricityEy and read at every build, so one setting applies
        /// to all later models from this builder.
        /// </summary>
        private Length eccentricityEy = Length.Zero;

        private Length eccentricityEz = Length.Zero;

        public StructuralCurveActionOnBeamBuilder WithDirectionVector(
            ForcePerLength x,
            ForcePerLength y,
            ForcePerLength z,
            
            ForcePerLength? x2 = null, 
            ForcePerLength? y2 = null, 
            ForcePerLength? z2 = null)
        {
            // The base setters zero the scalar value and set the direction to Vector before the
            // components are stored.
            WithValue(ForcePerLength.Zero, null);
            WithDirection(ActionDirection.Vector);
            // Constant will truncate the DirectionVector2 values
            Distribution = x2 != null && y2 != null && z2 != null ? CurveDistribution.Trapezoidal : CurveDistribution.Uniform;
            
            this.directionX = x;
            this.directionY = y;
            this.directionZ = z;
            
            // These are stored even when only some are given. If any is null, for example x2 and
            // y2 set but z2 null, the distribution above is Uniform.
            this.directionX2 = x2;
            this.directionY2 = y2;
            this.directionZ2 = z2;

            return this;
        }
        
        /// <summary>
        /// These stay null until WithDirectionVector is called, so a builder used only through the
        /// base setters leaves the model's vector properties null.
        /// </summary>
        private ForcePerLength? directionX;
        private ForcePerLength? directionY;
        private ForcePerLength? directionZ;
        
        private ForcePerLength? directionX2;
        private ForcePerLength? directionY2;
        private ForcePerLength? directionZ2;
        
        public StructuralCurveActionOnBeamBuilder WithEccentricityEy(Length value)
        {
            this.eccentricityEy = value;
            return this;
        }
        
        public StructuralCurveActionOnBeamBuilder WithEccentricityEz(Length value)
        {
            this.eccentricityEz = value;
            return this;
        }
    }
}
