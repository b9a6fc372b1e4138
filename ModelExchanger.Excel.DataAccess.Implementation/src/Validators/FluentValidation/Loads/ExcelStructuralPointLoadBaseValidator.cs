/*
 * Checks Excel point-load rows with FluentValidation and fills in missing values during the same
 * pass. The constructor registers each rule once, and FluentValidation runs them in declaration
 * order. So the rules that carry default assignments (CoordinateSystem, Type,
 * CoordinateDefinition, Origin, Repeat) run before the last whole-object rule. That rule calls
 * SetDefaults to fill positions that depend on ForceAction and CoordinateDefinition together.
 */
using System;
using FluentValidation;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using GarveNor.FluentValidation.Validators;
using GarveNor.FluentValidation;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Loads
{
    /// <summary>
    /// TValue is the unit-bearing quantity of the load, limited to a UnitsNet IQuantity struct.
    /// Derived validators add rules for the fields specific to their load kind.
    /// </summary>
    public abstract class ExcelStructuralPointLoadBaseValidator<TExcelObject, TValue> : ExcelBaseValidator<TExcelObject> where TExcelObject : ExcelStructuralPointLoadBase<TValue> where TValue : struct, IQuantity
    {
        protected ExcelStructuralPointLoadBaseValidator(IEnumMapper mapper) : base(mapper)
        {
            // Built once and shared by PositionX and DeltaX, tied to ForceAction OnBeam combined
            // with CoordinateDefinition Absolute.
            var requiredWhenOnBeamAndAbsolute = CreateRequiredWhenDoubleValidator<PointForceAction, CoordinateDefinition>(x => x.ForceAction, "ForceAction", PointForceAction.OnBeam, x => x.CoordinateDefinition, "CoordinateDefinition", CoordinateDefinition.Absolute);
            // The 0 to 1 range applies only when CoordinateDefinition is Relative, so absolute
            // coordinates are not range-checked by this validator.
            var relativeBetween0And1Validator = CreateRangeWhenValidator<CoordinateDefinition>(0, 1, x => x.CoordinateDefinition, "CoordinateDefinition", CoordinateDefinition.Relative);

            RuleFor(x => x.LoadCase).NotEmpty();
            RuleFor(x => x.CoordinateSystem).SetValidator(CreateEnumIsDefinedWithDefaultValidator<CoordinateSystem>(x => x.CoordinateSystem = CoordinateSystem.Global.ToString()));
            RuleFor(x => x.Type).SetValidator(CreateDefaultValidator(x => x.Type = ActionLoadType.Standard.ToString()));
            RuleFor(x => x.ForceAction).NotEmpty().SetValidator(CreateEnumIsDefinedValidator<PointForceAction>());
            RuleFor(x => x.CoordinateDefinition).SetValidator(CreateEnumIsDefinedWithDefaultValidator<CoordinateDefinition>(x => x.CoordinateDefinition = CoordinateDefinition.Relative.ToString()));
            RuleFor(x => x.PositionX).SetValidator(requiredWhenOnBeamAndAbsolute).SetValidator(relativeBetween0And1Validator);
            RuleFor(x => x.ReferenceNode).SetValidator(CreateRequiredWhenValidator<PointForceAction>(x => x.ForceAction, "ForceAction", PointForceAction.OnNode));
            RuleFor(x => x.ReferenceMember).SetValidator(CreateRequiredWhenValidator<PointForceAction>(x => x.ForceAction, "ForceAction", PointForceAction.OnBeam));
            RuleFor(x => x.Origin).SetValidator(CreateEnumIsDefinedWithDefaultValidator<Origin>(x => x.Origin = Origin.FromStart.ToString()));
            RuleFor(x => x.Repeat).SetValidator(CreateDefaultWhenValidator<PointForceAction>(x => x.Repeat = 1, x => x.ForceAction, PointForceAction.OnBeam));
            // DeltaX is checked only for repeated loads. This condition is evaluated when the rule
            // runs, after the Repeat rule above.
            When(x => x.Repeat > 1, () =>
            {
                RuleFor(x => x.DeltaX).SetValidator(requiredWhenOnBeamAndAbsolute).SetValidator(relativeBetween0And1Validator);
            });
            // Registered last so that SetDefaults sees any values the earlier rules wrote. It
            // never adds a validation failure.
            RuleFor(x => x).Custom((obj, context) =>
            {
                SetDefaults(obj);
            });
        }

        private void SetDefaults(TExcelObject excelObject)
        {
            // Both strings are needed to decide the case, so nothing is filled if either is blank.
            // Example: OnBeam, Relative, Repeat 3, with PositionX and DeltaX null, ends with both
            // set to 0.5.
            if (!string.IsNullOrWhiteSpace(excelObject.ForceAction) && !string.IsNullOrWhiteSpace(excelObject.CoordinateDefinition))
            {
                PointForceAction? pointForceAction = (PointForceAction?)EnumMapper.StringToEnum(typeof(PointForceAction), excelObject.ForceAction);
                CoordinateDefinition? coordinateDefinition = (CoordinateDefinition?)EnumMapper.StringToEnum(typeof(CoordinateDefinition), excelObject.CoordinateDefinition);

                if (pointForceAction == PointForceAction.OnBeam && coordinateDefinition == CoordinateDefinition.Relative)
                {
                    if(excelObject.PositionX == null)
                    {
                        excelObject.PositionX = 0.5;
                    }

                    if(excelObject.DeltaX == null && excelObject.Repeat > 1)
                    {
                        excelObject.DeltaX = 0.5;
                    }
                }
            }
        }
    }
}
