using GarveNor.Mappers;
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators;
using FluentValidation;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
    /// <summary>
    /// Validates one spreadsheet row for a curved beam. Missing or unknown enum values are replaced
    /// with defaults on the row itself.
    /// </summary>
    public sealed class ExcelStructuralCurveMemberValidator : ExcelBaseValidator<ExcelStructuralCurveMember>
    {
        public ExcelStructuralCurveMemberValidator(IEnumMapper mapper, IEdgeShapesValidatorService edgeShapesValidatorService)
            : base(mapper, edgeShapesValidatorService)
        {
            RuleFor(m => m.Nodes).NotEmpty();
            RuleFor(m => m.CrossSection).NotEmpty();
            RuleFor(m => m.Segments).NotEmpty().SetValidator(CreateEdgeShapesValidator());
            // Falls back to Default when the LCS type is empty or not a CurveLCSType name, which
            // the X, Y and Z rules below then read.
            RuleFor(m => m.LCSAdjustmentLCS)
                  .SetValidator(CreateEnumIsDefinedWithDefaultValidator<CurveLCSType>((m) =>
                   {
                       m.LCSAdjustmentLCS = CurveLCSType.Default.ToString();
                   }));
            // X, Y and Z are required for every LCS type but Default (negated condition), as in the
            // analysis model's own rule; each of the three rules passes the same property name and value.
            RuleFor(m => m.LCSAdjustmentX)
                  .SetValidator(CreateRequiredWhenValidator<CurveLCSType>(x => x.LCSAdjustmentLCS, "LCSAdjustmentLCS", CurveLCSType.Default, true));
            RuleFor(m => m.LCSAdjustmentY)
                  .SetValidator(CreateRequiredWhenValidator<CurveLCSType>(x => x.LCSAdjustmentLCS, "LCSAdjustmentLCS", CurveLCSType.Default, true));
            RuleFor(m => m.LCSAdjustmentZ)
                  .SetValidator(CreateRequiredWhenValidator<CurveLCSType>(x => x.LCSAdjustmentLCS, "LCSAdjustmentLCS", CurveLCSType.Default, true));
            // Type only gets a default when left empty; it is not checked against Member1DType
            // here.
            RuleFor(m => m.Type)
                  .SetValidator(CreateDefaultValidator(x =>
                   {
                       x.Type = Member1DType.General.ToString();
                   }));
            RuleFor(m => m.Behaviour)
                  .SetValidator(CreateEnumIsDefinedWithDefaultValidator<CurveBehaviour>((m) =>
                  {
                      m.Behaviour = CurveBehaviour.Standard.ToString();
                  }));
            RuleFor(m => m.SystemLine)
                  .SetValidator(CreateEnumIsDefinedWithDefaultValidator<CurveAlignment>((m) =>
                  {
                      m.SystemLine = CurveAlignment.Centre.ToString();
                  }));
            // Layer only gets a default name; a filled value is kept unchanged.
            RuleFor(m => m.Layer)
                .SetValidator(CreateDefaultValidator(m =>
                {
                    m.Layer = "StructuralCurveMember";
                }));
            RuleFor(m => m.Color).SetValidator(CreateColorFormatValidator());
        }
    }
}
