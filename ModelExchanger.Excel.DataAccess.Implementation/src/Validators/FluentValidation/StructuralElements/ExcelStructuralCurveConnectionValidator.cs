/*
 * Validates a spreadsheet row describing a curve connection, with every rule registered in the
 * constructor through helpers on the shared base validator. FluentValidation runs rules in the
 * order they are declared. CoordinateDefinition and Origin are therefore checked and given
 * defaults first, and only then do the StartPoint and EndPoint rules branch on
 * CoordinateDefinition.
 */
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using ModelExchanger.Shared.Models.Interfaces;
using System.Diagnostics.CodeAnalysis;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
    [ExcludeFromCodeCoverage]
    public sealed class ExcelStructuralCurveConnectionValidator : ExcelBaseValidator<ExcelStructuralCurveConnection>
    {
        public ExcelStructuralCurveConnectionValidator(IEnumMapper enumMapper):base(enumMapper)
        {
            // Each rule's condition is that the other field is null or whitespace, so Member and
            // MemberRib together act as an either-or requirement on the pair.
            RuleFor(m => m.Member).SetValidator(CreateRequiredWhenValidator(x => string.IsNullOrWhiteSpace(x.MemberRib)));
            RuleFor(m => m.MemberRib).SetValidator(CreateRequiredWhenValidator(x => string.IsNullOrWhiteSpace(x.Member)));
            // The lambda writes "Relative" back into the row itself, and this is the value the
            // StartPoint and EndPoint rules below branch on.
            RuleFor(m => m.CoordinateDefinition).SetValidator(CreateEnumIsDefinedWithDefaultValidator<CoordinateDefinition>(x =>{ x.CoordinateDefinition = "Relative";}));
            RuleFor(m => m.Origin).SetValidator(CreateEnumIsDefinedWithDefaultValidator<Origin>(x =>{ x.Origin = "FromStart"; }));
            // Relative rows get a default of 0 and a 0 to 1 range check, while Absolute rows are
            // only marked required and have no range.
            RuleFor(m => m.StartPoint).SetValidator(CreateDefaultWhenValidator<CoordinateDefinition>(m => m.StartPoint = 0d, m => m.CoordinateDefinition, CoordinateDefinition.Relative))
                                      .SetValidator(CreateRangeWhenValidator<CoordinateDefinition>(0, 1, x => x.CoordinateDefinition, nameof(ExcelStructuralCurveConnection.CoordinateDefinition), CoordinateDefinition.Relative))
                                      .SetValidator(CreateRequiredWhenValidator<CoordinateDefinition>(x => x.CoordinateDefinition, nameof(ExcelStructuralCurveConnection.CoordinateDefinition), CoordinateDefinition.Absolute));
            // This follows the same Relative and Absolute split as StartPoint, but the default is
            // 1, so an unset relative span becomes 0 to 1.
            RuleFor(m => m.EndPoint).SetValidator(CreateDefaultWhenValidator<CoordinateDefinition>(m => m.EndPoint = 1d, m => m.CoordinateDefinition, CoordinateDefinition.Relative))
                                    .SetValidator(CreateRangeWhenValidator<CoordinateDefinition>(0, 1, x => x.CoordinateDefinition, nameof(ExcelStructuralCurveConnection.CoordinateDefinition), CoordinateDefinition.Relative))
                                    .SetValidator(CreateRequiredWhenValidator<CoordinateDefinition>(x => x.CoordinateDefinition, nameof(ExcelStructuralCurveConnection.CoordinateDefinition), CoordinateDefinition.Absolute));
            // These shared type and constraint rules are parameterised with nullable UnitsNet
            // Pressure and RotationalStiffnessPerLength types and the base class's enum mapper.
            this.ValidateTypes<ExcelStructuralCurveConnection, Pressure?, RotationalStiffnessPerLength?>(EnumMapper);
            this.ValidateConstraint<ExcelStructuralCurveConnection, Pressure?, RotationalStiffnessPerLength?>(EnumMapper);
            RuleFor(m => m.CoordinateSystem).SetValidator(CreateEnumIsDefinedWithDefaultValidator<CoordinateSystem>(x => { x.CoordinateSystem = "Global"; }));
        }
    }
}
