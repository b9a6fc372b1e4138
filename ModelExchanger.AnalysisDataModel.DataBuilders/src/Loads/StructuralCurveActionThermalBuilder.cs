/*
 * Builds StructuralCurveActionThermal load objects from preset values. Callers pick one of four
 * shapes: a constant temperature change or a linear temperature profile, applied to either a curve
 * member or a rib. Each As* method records the chosen shape and clears the reference of the other
 * kind, so only a member or only a rib reaches the constructor. CreateModel calls the matching
 * constructor, then copies the parent id, coordinate definition, origin and start/end positions
 * onto the result. It stores the positions either as relative values or as absolute lengths in
 * meters.
 */
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using System;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    public sealed class StructuralCurveActionThermalBuilder : BuilderBase<StructuralCurveActionThermal, StructuralCurveActionThermalBuilder>
    {
        /// <summary>
        /// Selects which StructuralCurveActionThermal constructor CreateModel calls. An unset field
        /// holds ConstantLoadOnBeam, the zero member, so a builder with no As* call produces a
        /// constant load on the default member with a change of 30 °C.
        /// </summary>
        private enum ConstructorType
        {
            ConstantLoadOnBeam,
            LinearLoadOnBeam,
            ConstantLoadOnRib,
            LinearLoadOnRib
        }

        private StructuralCurveActionThermalBuilder.ConstructorType constructorType;

        private StructuralCurveMemberRib rib;

        private StructuralCurveMember member = StructuralCurveMemberBuilder.Create();

        /// <summary>
        /// deltaT is read only by the two constant variants, and the four side temperatures below
        /// only by the two linear variants.
        /// </summary>
        private Temperature deltaT = Temperature.FromDegreesCelsius(30.0);

        private Temperature tempT = Temperature.FromDegreesCelsius(-2.0);

        private Temperature tempB = Temperature.FromDegreesCelsius(4.0);

        private Temperature tempR = Temperature.FromDegreesCelsius(9.0);

        private Temperature tempL = Temperature.FromDegreesCelsius(7.5);

        private StructuralLoadCase loadCase = StructuralLoadCaseBuilder.Create();

        private Guid? parentId;
        private CoordinateDefinition coordinateDefinition;
        private Origin origin;
        /// <summary>
        /// start defaults to 0.0 and end to 1.0; what they mean depends on coordinateDefinition
        /// when the model is built.
        /// </summary>
        private Double start, end = 1.0;

        protected override String NamePrefix => "LT";

        protected override StructuralCurveActionThermal CreateModel()
        {
            StructuralCurveActionThermal result;

            switch (constructorType)
            {
                case ConstructorType.ConstantLoadOnBeam:
                    result = new StructuralCurveActionThermal(Id, Name, member, loadCase, deltaT);
                    break;
                case ConstructorType.LinearLoadOnBeam:
                    // Side temperatures go to the constructor in left, right, top, bottom order,
                    // the same order the AsLinear* methods take them as parameters.
                    result = new StructuralCurveActionThermal(Id, Name, member, loadCase, tempL, tempR, tempT, tempB);
                    break;
                case ConstructorType.ConstantLoadOnRib:
                    result = new StructuralCurveActionThermal(Id, Name, rib, loadCase, deltaT);
                    break;
                case ConstructorType.LinearLoadOnRib:
                    result = new StructuralCurveActionThermal(Id, Name, rib, loadCase, tempL, tempR, tempT, tempB);
                    break;
                default:
                    throw new NotSupportedException();
            }

            result.ParentId = parentId;
            result.CoordinateDefinition = coordinateDefinition;
            result.Origin = origin;

            // Only one pair of position properties is filled and the other pair is reset to
            // default. With Relative, start 0.25 and end 0.75 are stored as they are; with any
            // other kind the same numbers become 0.25 m and 0.75 m.
            if (coordinateDefinition == CoordinateDefinition.Relative)
            {
                result.StartPointRelative = start;
                result.EndPointRelative = end;
                result.StartPointAbsolute = default;
                result.EndPointAbsolute = default;
            }
            else
            {
                result.StartPointAbsolute = Length.FromMeters(start);
                result.EndPointAbsolute = Length.FromMeters(end);
                result.StartPointRelative = default;
                result.EndPointRelative = default;
            }

            return result;
        }

        public StructuralCurveActionThermalBuilder AsConstantLoadOnBeam(StructuralCurveMember memberValue, Temperature deltaTValue)
        {
            constructorType = ConstructorType.ConstantLoadOnBeam;
            // Clearing rib keeps a rib left by an earlier rib-based As* call out of a beam load.
            rib = default;
            member = memberValue;
            deltaT = deltaTValue;
            return this;
        }

        public StructuralCurveActionThermalBuilder AsLinearLoadOnBeam(StructuralCurveMember memberValue, Temperature tempLValue, Temperature tempRValue, Temperature tempTValue, Temperature tempBValue)
        {
            constructorType = ConstructorType.LinearLoadOnBeam;
            member = memberValue;
            rib = default;
            tempL = tempLValue;
            tempB = tempBValue;
            tempT = tempTValue;
            tempR = tempRValue;
            return this;
        }

        public StructuralCurveActionThermalBuilder AsConstantLoadOnRib(StructuralCurveMemberRib ribValue, Temperature deltaTValue)
        {
            constructorType = ConstructorType.ConstantLoadOnRib;
            rib = ribValue;
            // Clearing member drops the default member created by the field initializer, so a rib
            // load carries no member.
            member = default;
            deltaT = deltaTValue;
            return this;
        }

        public StructuralCurveActionThermalBuilder AsLinearLoadOnRib(StructuralCurveMemberRib ribValue, Temperature tempLValue, Temperature tempRValue, Temperature tempTValue, Temperature tempBValue)
        {
            constructorType = ConstructorType.LinearLoadOnRib;
            rib = ribValue;
            member = default;
            tempL = tempLValue;
            tempB = tempBValue;
            tempT = tempTValue;
            tempR = tempRValue;
            return this;
        }


        public StructuralCurveActionThermalBuilder WithLoadCase(StructuralLoadCase value)
        {
            loadCase = value;
            return this;
        }

        public StructuralCurveActionThermalBuilder WithParentId(Guid? value)
        {
            parentId = value;
            return this;
        }

        /// <summary>
        /// The same start and end numbers serve as relative values or as meters, depending on kind;
        /// the choice is made only in CreateModel.
        /// </summary>
        public StructuralCurveActionThermalBuilder WithPositioning(CoordinateDefinition kind, Origin origin, Double start, Double end)
        {
            this.coordinateDefinition = kind;
            this.origin = origin;
            this.start = start;
            this.end = end;
            return this;
        }
    }
}
