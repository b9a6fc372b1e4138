/*
 * Validates Excel point moments by inheriting every point-load rule for Torque values and adding
 * one rule for Direction. The Direction rule is given MomentDirection Z as its default.
 */
using FluentValidation;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using GarveNor.FluentValidation.Validators;
using GarveNor.FluentValidation;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Loads
{
    public sealed class ExcelStructuralPointMomentValidator : ExcelStructuralPointLoadBaseValidator<ExcelStructuralPointMoment, UnitsNet.Torque>
    {
        public ExcelStructuralPointMomentValidator(IEnumMapper mapper) : base(mapper)
        {
            RuleFor(x => x.Direction).SetValidator(CreateEnumIsDefinedWithDefaultValidator<MomentDirection>(x => x.Direction = MomentDirection.Z.ToString()));
        }
    }
}
