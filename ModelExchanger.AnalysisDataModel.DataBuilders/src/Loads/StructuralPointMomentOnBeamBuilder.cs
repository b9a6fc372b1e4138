/*
 * Builds a point moment placed on a 1D member, as a StructuralPointMoment with a
 * PointStructuralReferenceOnBeam. StructuralPointMomentBaseBuilder supplies the moment value, load
 * case, id and name. The fields hold the position on the member, and CreateModelObject copies them
 * into the reference. WithRepeat reads the definition stored by WithPosition, so WithPosition must
 * be called first.
 */
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.Loads.Base;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;

using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    public class StructuralPointMomentOnBeamBuilder : StructuralPointMomentBaseBuilder<StructuralPointMoment<PointStructuralReferenceOnBeam>, StructuralPointMomentOnBeamBuilder>
    {
        /// <summary>
        /// The defaults are a member named B33 built through its own builder, origin FromEnd,
        /// relative position 0.5 and one repeat.
        /// </summary>
        private StructuralCurveMember referenceMember = BuilderBase<StructuralCurveMember, StructuralCurveMemberBuilder>.Setup().WithName("B33").Build();
        private CoordinateDefinition _coordinateDefinition;
        private Origin _origin = Origin.FromEnd;
        private MomentDirection _direction = MomentDirection.Y;
        private double? _relativeX = 0.5;
        private double? _relativeDeltaX;
        private Length? _absoluteX;
        private Length? _absoluteDeltaX;
        private int _repeat = 1;
        private ExtentOfForceOnBeam _extent;

        public StructuralPointMomentOnBeamBuilder WithMember(StructuralCurveMember member)
        {
            referenceMember = member;
            return this;
        }

        public StructuralPointMomentOnBeamBuilder WithPosition(CoordinateDefinition coordinateDefinition, Origin origin, double value)
        {
            _coordinateDefinition = coordinateDefinition;
            _origin = origin;

            // Relative is the tested case, so any other definition is read as meters, and the
            // unused form is set to null. For example, (Relative, FromEnd, 0.3) gives a relative
            // position of 0.3 and no absolute position.
            if (coordinateDefinition == CoordinateDefinition.Relative)
            {
                _relativeX = value;
                _absoluteX = null;
            }
            else
            {
                _relativeX = null;
                _absoluteX = Length.FromMeters(value);
            }

            return this;
        }

        public StructuralPointMomentOnBeamBuilder WithExtent(ExtentOfForceOnBeam value)
        {
            _extent = value;
            return this;
        }

        public StructuralPointMomentOnBeamBuilder WithRepeat(int value, double deltaX)
        {
            _repeat = value;

            // The spacing goes to the field that matches the definition current at this call, and
            // the other spacing field keeps its value. WithRepeat(2, 1.5) after an absolute
            // WithPosition stores 1.5 m.
            if (_coordinateDefinition == CoordinateDefinition.Relative)
            {
                _relativeDeltaX = deltaX;
            }
            else
            {
                _absoluteDeltaX = Length.FromMeters(deltaX);
            }

            return this;
        }

        protected override StructuralPointMoment<PointStructuralReferenceOnBeam> CreateModelObject()
        {
            return new StructuralPointMoment<PointStructuralReferenceOnBeam>(Id, Name, PointForceAction.OnBeam, Value, LoadCase,
                new PointStructuralReferenceOnBeam(referenceMember)
                {
                    AbsoluteDeltaX = _absoluteDeltaX,
                    AbsolutePositionX = _absoluteX,
                    Origin = _origin,
                    CoordinateDefinition = _coordinateDefinition,
                    Extent = _extent,
                    RelativePositionX = _relativeX,
                    RelativeDeltaX = _relativeDeltaX,
                    Repeat = _repeat
                });
        }
    }
}
