/*
 * Builds a point force placed on a 1D member, as a StructuralPointAction with a
 * PointStructuralReferenceOnBeam. StructuralPointActionBaseBuilder supplies the value, load case,
 * id and name. This class only gathers the position on the member, and CreateSpecificModel copies
 * every position field into the reference. The position is held as either a relative or an
 * absolute value. WithRepeat reads the coordinate definition stored by WithPosition, so
 * WithPosition must be called first.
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
    public class StructuralPointActionOnBeamBuilder : StructuralPointActionBaseBuilder<StructuralPointAction<PointStructuralReferenceOnBeam>, StructuralPointActionOnBeamBuilder>
    {
        private StructuralCurveMember _member1D = BuilderBase<StructuralCurveMember, StructuralCurveMemberBuilder>.Create();
        private CoordinateDefinition _definition;
        private Length? _xAbsolute;
        /// <summary>
        /// Until WithPosition is called, the load sits at relative position 0.0 with no absolute
        /// position and a single repeat.
        /// </summary>
        private double? _xRelative = 0.0;
        private Origin _origin;
        private double? _deltaXRelative;
        private Length? _deltaXAbsolute;
        private int _repeat = 1;
        private ExtentOfForceOnBeam _extent;

        public StructuralPointActionOnBeamBuilder WithMember(StructuralCurveMember member)
        {
            _member1D = member;
            return this;
        }

        public StructuralPointActionOnBeamBuilder WithPosition(CoordinateDefinition definition, double value)
        {
            _definition = definition;
            // Only Absolute stores meters; every other definition stores the raw number as a
            // relative value. The other form is set to null so only one position reaches the
            // model. For example, (Absolute, 2.5) gives 2.5 m and a null relative position.
            if (_definition == CoordinateDefinition.Absolute)
            {
                _xAbsolute = Length.FromMeters(value);
                _xRelative = null;
            }
            else
            {
                _xRelative = value;
                _xAbsolute = null;
            }

            return this;
        }

        public StructuralPointActionOnBeamBuilder WithOrigin(Origin value)
        {
            _origin = value;
            return this;
        }

        public StructuralPointActionOnBeamBuilder WithRepeat(int value, double deltaX)
        {
            _repeat = value;

            // The spacing follows the definition current at this call, and the other spacing field
            // is not cleared. After WithPosition(Relative, 0.25), the call WithRepeat(3, 0.1)
            // stores a relative spacing of 0.1 with Repeat 3.
            if (_definition == CoordinateDefinition.Relative)
            {
                _deltaXRelative = deltaX;
            }
            else
            {
                _deltaXAbsolute = Length.FromMeters(deltaX);
            }

            return this;
        }

        public StructuralPointActionOnBeamBuilder WithExtent(ExtentOfForceOnBeam value)
        {
            _extent = value;
            return this;
        }

        protected override StructuralPointAction<PointStructuralReferenceOnBeam> CreateSpecificModel()
        {
            return new StructuralPointAction<PointStructuralReferenceOnBeam>(Id, Name, Value, LoadCase, PointForceAction.OnBeam,
                new PointStructuralReferenceOnBeam(_member1D)
                {
                    CoordinateDefinition = _definition,
                    AbsolutePositionX = _xAbsolute,
                    AbsoluteDeltaX = _deltaXAbsolute,
                    RelativePositionX = _xRelative,
                    RelativeDeltaX = _deltaXRelative,
                    Origin = _origin,
                    Repeat = _repeat,
                    Extent = _extent
                });
        }
    }
}
