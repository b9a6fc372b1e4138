/*
 * Checks one curve-moment row read from Excel and also changes it, filling in defaults and
 * clearing fields that do not apply. The constructor registers one FluentValidation rule chain per
 * property. Several chains read the parsed force action, which they get through the private helper
 * and the injected enum mapper, to decide which target references are required and which are
 * cleared. Edge and InternalEdge are linked, so either one can satisfy the requirement for actions
 * other than beam and rib. Point coordinates get defaults and a 0–1 range in relative mode and
 * must be given in absolute mode.
 */
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using System;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Loads
{
    public sealed class ExcelStructuralCurveMomentValidator : ExcelBaseValidator<ExcelStructuralCurveMoment>
    {
        /// <summary>
        /// Returns null for a null model or mapper, blank text, or any mapper result that is not a
        /// CurveForceAction. Callers compare the result with != only, so an unparsed action counts
        /// as "not that action". For example, a blank ForceAction gives null, null != Edge is true,
        /// and the edge-related fields become targets for clearing.
        /// </summary>
        private CurveForceAction? GetForceAction(ExcelStructuralCurveMoment model, IEnumMapper enumMapper)
        {
            if (model == null || enumMapper == null || string.IsNullOrWhiteSpace(model.ForceAction))
                return null;

            var result = enumMapper.StringToEnum(typeof(CurveForceAction), model.ForceAction);
            if (result == null)
                return null;

            if (!(result is CurveForceAction))
                return null;

            return (CurveForceAction)result;
        }

        public ExcelStructuralCurveMomentValidator(IEnumMapper enumMapper) : base(enumMapper)
        {
            // An unset Type is filled with "Standard".
            RuleFor(x => x.Type).SetValidator(CreateDefaultValidator(x => x.Type = "Standard"));

            // The three conditional actions each clear the reference fields of one force action
            // when the parsed action is a different one. An unparsable action matches none of
            // them, so all of them apply.
            RuleFor(x => x.ForceAction)
                .NotNull()
                .SetValidator(CreateEnumIsDefinedValidator<CurveForceAction>())
                .SetValidator(WhenConditionPerformAction((model, mapper) => GetForceAction(model, mapper) != CurveForceAction.Edge, model =>
                {
                    model.Member2D = null;
                    model.Edge = null;
                    model.InternalEdge = null;
                }))
                .SetValidator(WhenConditionPerformAction((model, mapper) => GetForceAction(model, mapper) != CurveForceAction.Beam, model =>
                {
                    model.Member = null;
                }))
                .SetValidator(WhenConditionPerformAction((model, mapper) => GetForceAction(model, mapper) != CurveForceAction.Rib, model =>
                {
                    model.MemberRib = null;
                }));

            RuleFor(x => x.Distribution)
                .SetValidator(CreateEnumIsDefinedWithDefaultValidator<CurveDistribution>(x => x.Distribution = "Uniform"));

            RuleFor(x => x.Direction)
                .SetValidator(CreateEnumIsDefinedWithDefaultValidator<MomentDirection>(x => x.Direction = "Z"));

            // Value2 is required only for a trapezoidal distribution, because a uniform load needs
            // just Value1.
            RuleFor(x => x.Value1).NotNull();
            RuleFor(x => x.Value2)
                .SetValidator(CreateRequiredWhenValidator<CurveDistribution>(x => x.Distribution, nameof(ExcelStructuralCurveMoment.Distribution), CurveDistribution.Trapezoidal));

            // Member is required only for Beam. The extra arguments pass false and a lambda that
            // nulls Member to the helper.
            RuleFor(x => x.Member)
                .SetValidator(CreateRequiredWhenValidator<CurveForceAction>(x => x.ForceAction, nameof(ExcelStructuralCurveMoment.ForceAction), CurveForceAction.Beam, false, x => x.Member = null));

            RuleFor(x => x.MemberRib)
                .SetValidator(CreateRequiredWhenValidator<CurveForceAction>(x => x.ForceAction, nameof(ExcelStructuralCurveMoment.ForceAction), CurveForceAction.Rib, false, x => x.MemberRib = null));

            // Member2D is required only for the Edge action.
            RuleFor(x => x.Member2D)
                .SetValidator(CreateRequiredWhenValidator<CurveForceAction>(x => x.ForceAction, nameof(ExcelStructuralCurveMoment.ForceAction), CurveForceAction.Edge));

            // Edge is required when the action is neither Beam nor Rib and no InternalEdge is
            // given. A null parse also counts as neither, so a missing action still demands an
            // edge.
            RuleFor(x => x.Edge)
                .SetValidator(CreateRequiredWhenValidator((x, mapper) =>
                {
                    var forceAction = GetForceAction(x, mapper);
                    return forceAction != CurveForceAction.Beam && forceAction != CurveForceAction.Rib && x.InternalEdge == null;
                }))
                .SetValidator(WhenConditionPerformAction((model, mapper) => { var v = GetForceAction(model, mapper); return v != CurveForceAction.Beam && v != CurveForceAction.Rib && model.InternalEdge != null && !model.Edge.HasValue; }, model => model.Edge = -1));

            // Tracing the case with InternalEdge only: Edge now holds -1, so HasValue is true and
            // InternalEdge is no longer required. The cannot-have check also passes, because it
            // exempts -1. A real Edge value together with an InternalEdge fails that check.
            RuleFor(x => x.InternalEdge)
                .SetValidator(CreateRequiredWhenValidator((x, mapper) =>
                {
                    var forceAction = GetForceAction(x, mapper);
                    return forceAction != CurveForceAction.Beam && forceAction != CurveForceAction.Rib && !x.Edge.HasValue;
                }))
                .SetValidator(CreateCannotHaveValueWhenValidator(x => x.Edge.HasValue && x.Edge != -1));

            RuleFor(x => x.LoadCase).NotEmpty();

            // The Local coordinate system is rejected when Location is Projection. Location is
            // defaulted only in the rule that follows this one.
            RuleFor(x => x.CoordinateSystem)
                .SetValidator(CreateEnumIsDefinedWithDefaultValidator<CoordinateSystem>(x => x.CoordinateSystem = "Global"))
                .SetValidator(CreateEnumValueAllowedNotWhenValidator(CoordinateSystem.Local, x => x.Location, nameof(ExcelStructuralCurveMoment.Location), Location.Projection));
            RuleFor(x => x.Location)
                .SetValidator(CreateEnumIsDefinedWithDefaultValidator<Location>(x => x.Location = "Length"));
            RuleFor(x => x.CoordinateDefinition)
                .SetValidator(CreateEnumIsDefinedWithDefaultValidator<CoordinateDefinition>(x => x.CoordinateDefinition = "Relative"));
            RuleFor(x => x.Origin)
                .SetValidator(CreateEnumIsDefinedWithDefaultValidator<Origin>(x => x.Origin = "FromStart"));
            RuleFor(x => x.Extent)
                .SetValidator(CreateEnumIsDefinedWithDefaultValidator<ExtentOfForceOnBeam>(x => x.Extent = "Full"));

            // In relative mode a missing StartPoint becomes 0 and must lie between 0 and 1. In
            // absolute mode it must be supplied, and no range is applied.
            RuleFor(x => x.StartPoint)
                .SetValidator(CreateDefaultWhenValidator(x => x.StartPoint = 0D, x => x.CoordinateDefinition, CoordinateDefinition.Relative))
                .SetValidator(CreateRequiredWhenValidator<CoordinateDefinition>(x => x.CoordinateDefinition, nameof(ExcelStructuralCurveMoment.CoordinateDefinition), CoordinateDefinition.Absolute))
                .SetValidator(CreateRangeWhenValidator<CoordinateDefinition>(0D, 1D, x => x.CoordinateDefinition, nameof(ExcelStructuralCurveMoment.CoordinateDefinition), CoordinateDefinition.Relative));

            // This mirrors StartPoint, except that the relative default is 1.0, so an empty
            // relative row spans the whole length from 0 to 1.
            RuleFor(x => x.EndPoint)
                .SetValidator(CreateDefaultWhenValidator(x => x.EndPoint = 1.0D, x => x.CoordinateDefinition, CoordinateDefinition.Relative))
                .SetValidator(CreateRequiredWhenValidator<CoordinateDefinition>(x => x.CoordinateDefinition, nameof(ExcelStructuralCurveMoment.CoordinateDefinition), CoordinateDefinition.Absolute))
                .SetValidator(CreateRangeWhenValidator<CoordinateDefinition>(0D, 1D, x => x.CoordinateDefinition, nameof(ExcelStructuralCurveMoment.CoordinateDefinition), CoordinateDefinition.Relative));

            // Missing eccentricities default to a zero length in both local directions.
            RuleFor(x => x.EccentricityEy).SetValidator(CreateDefaultValidator(x => x.EccentricityEy = UnitsNet.Length.Zero));
            RuleFor(x => x.EccentricityEz).SetValidator(CreateDefaultValidator(x => x.EccentricityEz = UnitsNet.Length.Zero));
        }
    }
}
