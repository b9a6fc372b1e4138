/*
 * Checks a region of a surface member that carries its own material and thickness besides nodes
 * and edge shapes. Alignment is checked against Member2DAlignment by a validator that is handed a
 * fallback writing Centre into the model.
 */
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using GarveNor.Mappers;
using GarveNor.FluentValidation;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
  public sealed class ExcelStructuralSurfaceMemberRegionValidator : ExcelBaseValidator<ExcelStructuralSurfaceMemberRegion>
  { 
    /// <summary>
    /// Constructor
    /// </summary>
    public ExcelStructuralSurfaceMemberRegionValidator(IEnumMapper enumMapper, IEdgeShapesValidatorService edgeShapesValidatorService) : base(enumMapper, edgeShapesValidatorService)
    {
      // The lambda changes the object being validated, so validation can set Alignment to the name
      // string of Member2DAlignment.Centre.
      RuleFor(m => m.Alignment).SetValidator(CreateEnumIsDefinedWithDefaultValidator<Member2DAlignment>(
        m => { m.Alignment = Member2DAlignment.Centre.ToString(); }));
      RuleFor(m => m.Member2D).NotEmpty();
      RuleFor(m => m.Material).NotEmpty();
      // Only a null Thickness fails here, and no range is checked.
      RuleFor(m => m.Thickness).NotNull();
      RuleFor(m => m.Nodes).NotEmpty();
      RuleFor(m => m.EdgeShapes).NotEmpty().SetValidator(CreateEdgeShapesValidator());
    }
  }

}
