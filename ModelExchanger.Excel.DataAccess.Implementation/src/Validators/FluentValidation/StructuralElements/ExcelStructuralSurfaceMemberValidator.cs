/*
 * Checks a surface member and fills in several defaults. Type, Behaviour, Layer, Shape, Alignment
 * and ThicknessType each get a validator with a lambda that writes a fallback value, so validating
 * may change the model. The LCS adjustment needs a defined Member2DLCSType and three non-null
 * offsets. Thickness is checked by the base's member-thickness validator only when ThicknessType
 * maps to a SurfaceDistributionVarying value.
 */
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using GarveNor.Mappers;
using GarveNor.FluentValidation;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
  public sealed class ExcelStructuralSurfaceMemberValidator : ExcelBaseValidator<ExcelStructuralSurfaceMember>
  { 
    /// <summary>
    /// Constructor
    /// </summary>
    public ExcelStructuralSurfaceMemberValidator(IEnumMapper mapper, 
      IEdgeShapesValidatorService edgeShapesValidatorService,
      IMemberThicknessValidatorService memberThicknessValidator) : base(mapper, edgeShapesValidatorService, memberThicknessValidator)
    {
      RuleFor(x => x.Type).SetValidator(CreateDefaultValidator(x => { x.Type = Member2DType.Plate.ToString(); }, false));
      RuleFor(m => m.Material).NotEmpty();
      RuleFor(x => x.Behaviour).SetValidator(CreateEnumIsDefinedWithDefaultValidator<Member2DBehaviour>(
                  m => { m.Behaviour = Member2DBehaviour.LongTerm.ToString(); }));
      RuleFor(x => x.Layer).SetValidator(CreateDefaultValidator(
        m => m.Layer = "StructuralSurfaceMember", false));
      // Unlike the fields with fallbacks, LCSAdjustmentLCS has no default: it must be non-empty
      // and name a defined Member2DLCSType.
      RuleFor(x => x.LCSAdjustmentLCS).NotEmpty().SetValidator(CreateEnumIsDefinedValidator<Member2DLCSType>());
      RuleFor(x => x.LCSAdjustmentX).NotNull();
      RuleFor(x => x.LCSAdjustmentY).NotNull();
      RuleFor(x => x.LCSAdjustmentZ).NotNull();
      // Unlike the opening and region validators, this one puts no NotEmpty on EdgeShapes, so only
      // the nested validator applies.
      RuleFor(x => x.EdgeShapes).SetValidator(CreateEdgeShapesValidator());
      RuleFor(x => x.Nodes).NotEmpty();
      RuleFor(x => x.Color).SetValidator(CreateColorFormatValidator());
      RuleFor(x => x.Shape).SetValidator(CreateEnumIsDefinedWithDefaultValidator<Member2DShape>(
        x => { x.Shape = Member2DShape.Undefined.ToString(); }));
      RuleFor(x => x.Alignment).SetValidator(CreateEnumIsDefinedWithDefaultValidator<Member2DAlignment>(
        x => { x.Alignment = Member2DAlignment.Centre.ToString(); }));
      RuleFor(x => x.ThicknessType).SetValidator(CreateEnumIsDefinedWithDefaultValidator<SurfaceDistributionVarying>(x =>
      {
        x.ThicknessType = SurfaceDistributionVarying.Constant.ToString();
      }));
      // The thickness check depends on ThicknessType resolving through EnumMapper; when
      // StringToEnum returns null, the Thickness rule is skipped entirely.
      When(x => EnumMapper.StringToEnum(typeof(SurfaceDistributionVarying), x.ThicknessType) != null, () =>
      {
        RuleFor(x => x.Thickness).SetValidator(CreateMemberThicknessValidator());
      });
    }
  }

}
