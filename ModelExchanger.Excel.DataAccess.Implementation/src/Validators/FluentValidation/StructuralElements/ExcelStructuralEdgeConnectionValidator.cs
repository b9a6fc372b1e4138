/*
 * Checks an edge connection on a 2D member: the member and edge must be given, three enum-valued
 * text columns get defaults, and the start and end points follow rules chosen by
 * CoordinateDefinition. Stiffness types and constraints are passed to shared extension methods
 * typed with Pressure and RotationalStiffnessPerLength.
 */
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
    public sealed class ExcelStructuralEdgeConnectionValidator : ExcelBaseValidator<ExcelStructuralEdgeConnection>
    {
        public ExcelStructuralEdgeConnectionValidator(IEnumMapper enumMapper) : base(enumMapper)
        {
            RuleFor(m => m.Member2D).NotEmpty();
            RuleFor(m => m.Edge).NotNull();
            // CoordinateSystem is defaulted with a literal string, while the next two defaults
            // come from enum names via ToString.
            RuleFor(m => m.CoordinateSystem).SetValidator(CreateEnumIsDefinedWithDefaultValidator<CoordinateSystem>(m => m.CoordinateSystem = "Global"));
            // This default is declared before the StartPoint and EndPoint rules, which read
            // CoordinateDefinition to pick their checks.
            RuleFor(m => m.CoordinateDefinition).SetValidator(CreateEnumIsDefinedWithDefaultValidator<CoordinateDefinition>(m => m.CoordinateDefinition = CoordinateDefinition.Relative.ToString()));
            RuleFor(m => m.Origin).SetValidator(CreateEnumIsDefinedWithDefaultValidator<Origin>(m => m.Origin = Origin.FromStart.ToString()));

            // With Relative, StartPoint gets the default 0.0 and a 0 to 1 range check; with
            // Absolute it is required instead.
            RuleFor(m => m.StartPoint)
                .SetValidator(CreateDefaultWhenValidator<CoordinateDefinition>(m => m.StartPoint = 0.0, m => m.CoordinateDefinition, CoordinateDefinition.Relative, false))
                .SetValidator(CreateRangeWhenValidator<CoordinateDefinition>(0d, 1d, x => x.CoordinateDefinition, nameof(ExcelStructuralEdgeConnection.CoordinateDefinition), CoordinateDefinition.Relative))
                .SetValidator(CreateRequiredWhenValidator<CoordinateDefinition>(x => x.CoordinateDefinition, nameof(ExcelStructuralEdgeConnection.CoordinateDefinition), CoordinateDefinition.Absolute, false, null));

            // EndPoint mirrors StartPoint, except that its Relative default is 1.0, so an empty
            // relative edge range covers the whole edge.
            RuleFor(m => m.EndPoint)
                .SetValidator(CreateDefaultWhenValidator<CoordinateDefinition>(m => m.EndPoint = 1.0, m => m.CoordinateDefinition, CoordinateDefinition.Relative, false))
                .SetValidator(CreateRangeWhenValidator<CoordinateDefinition>(0d, 1d, x => x.CoordinateDefinition, nameof(ExcelStructuralEdgeConnection.CoordinateDefinition), CoordinateDefinition.Relative))
                .SetValidator(CreateRequiredWhenValidator<CoordinateDefinition>(x => x.CoordinateDefinition, nameof(ExcelStructuralEdgeConnection.CoordinateDefinition), CoordinateDefinition.Absolute, false, null));

            // The unit type arguments differ from the point support validator, which uses
            // ForcePerLength and RotationalStiffness.
            this.ValidateTypes<ExcelStructuralEdgeConnection, Pressure?, RotationalStiffnessPerLength?>(EnumMapper);
            this.ValidateConstraint<ExcelStructuralEdgeConnection, Pressure?, RotationalStiffnessPerLength?>(EnumMapper);
        }
    }
}
