/*
 * Checks a point support: the node must be non-empty, and its types and constraints go through the
 * same shared extension methods as the edge connection, but typed with ForcePerLength and
 * RotationalStiffness.
 */
using GarveNor.Mappers;
using FluentValidation;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
    public sealed class ExcelStructuralPointSupportValidator : ExcelBaseValidator<ExcelStructuralPointSupport>
    {
        public ExcelStructuralPointSupportValidator(IEnumMapper enumMapper) : base(enumMapper)
        {
            RuleFor(m => m.Node).NotEmpty();
            // EnumMapper here is the base property filled from the constructor argument.
            this.ValidateTypes<ExcelStructuralPointSupport, ForcePerLength?, RotationalStiffness?>(EnumMapper);
            this.ValidateConstraint<ExcelStructuralPointSupport, ForcePerLength?, RotationalStiffness?>(EnumMapper);
        }
    }
}
