/*
 * Checks an opening in a surface member, which needs nodes, edge shapes and the Member2D it
 * belongs to. The base receives the enum mapper and the edge-shapes service, and its
 * CreateEdgeShapesValidator supplies the nested rule for EdgeShapes.
 */
using FluentValidation;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using GarveNor.Mappers;
using GarveNor.FluentValidation;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
  public sealed class ExcelStructuralSurfaceMemberOpeningValidator : ExcelBaseValidator<ExcelStructuralSurfaceMemberOpening>
  { 
    /// <summary>
    /// Constructor
    /// </summary>
    public ExcelStructuralSurfaceMemberOpeningValidator(IEnumMapper enumMapper, IEdgeShapesValidatorService edgeShapesValidatorService) : base(enumMapper, edgeShapesValidatorService)
    {
      RuleFor(m => m.Nodes).NotEmpty();
      // Edge shapes must be present and also pass the validator built by the base class.
      RuleFor(m => m.EdgeShapes).NotEmpty().SetValidator(CreateEdgeShapesValidator());
      RuleFor(m => m.Member2D).NotEmpty();
    }
  }

}
