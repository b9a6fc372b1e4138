/*
 * Checks a rib record read from a spreadsheet and fills in missing or unrecognised values, using
 * rules registered once in the constructor. Cross section, 2D member, nodes and segments are
 * required, and segments also go through the edge shape checks built from the injected service.
 * Layer and the enum-named text fields get fallback values written by their lambdas, and colour
 * goes through the shared format check. EffectiveWidth then decides which default each of the four
 * width fields receives, so its rule is declared before theirs.
 */
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
    public sealed class ExcelStructuralCurveMemberRibValidator : ExcelBaseValidator<ExcelStructuralCurveMemberRib>
    {
        /// <summary>
        /// Both dependencies go straight to the base class, whose helper factories below use them
        /// to build the enum, colour and edge shape checks.
        /// </summary>
        public ExcelStructuralCurveMemberRibValidator(IEnumMapper mapper, IEdgeShapesValidatorService edgeShapesValidatorService)
            : base(mapper, edgeShapesValidatorService)
        {
            RuleFor(m => m.CrossSection).NotEmpty();
            RuleFor(m => m.Layer)
                .SetValidator(CreateDefaultValidator(m =>
                {
                    m.Layer = "StructuralCurveMemberRib";
                }));
            // The same pattern repeats for each enum-named field: the lambda writes an enum
            // member's name as text, here Centre, as the fallback for a value the RibAlignment
            // check rejects.
            RuleFor(m => m.Alignment)
                  .SetValidator(CreateEnumIsDefinedWithDefaultValidator<RibAlignment>((m) =>
                   {
                       m.Alignment = RibAlignment.Centre.ToString();
                   }));
            RuleFor(m => m.Position)
                  .SetValidator(CreateEnumIsDefinedWithDefaultValidator<RibShape>((m) =>
                   {
                       m.Position = RibShape.TSym.ToString();
                   }));
            // Declared ahead of the width rules because they read EffectiveWidth, and
            // FluentValidation runs rules in declaration order, so any fallback written here is
            // what they see.
            RuleFor(m => m.EffectiveWidth)
                  .SetValidator(CreateEnumIsDefinedWithDefaultValidator<RibWidth>((m) =>
                   {
                       m.EffectiveWidth = RibWidth.Width.ToString();
                   }));
            RuleFor(m => m.Behaviour)
                  .SetValidator(CreateEnumIsDefinedWithDefaultValidator<CurveBehaviour>((m) =>
                   {
                       m.Behaviour = CurveBehaviour.Standard.ToString();
                   }));
            RuleFor(m => m.Member2D).NotEmpty();
            RuleFor(m => m.TypeOfConnection)
                  .SetValidator(CreateEnumIsDefinedWithDefaultValidator<TypeOfConnection>((m) =>
                   {
                       m.TypeOfConnection = TypeOfConnection.UserDefinedEccentricity.ToString();
                   }));
            RuleFor(m => m.Color).SetValidator(CreateColorFormatValidator());
            RuleFor(m => m.Nodes).NotEmpty();
            RuleFor(m => m.Segments).NotEmpty().SetValidator(CreateEdgeShapesValidator());
            // Each width field gets two conditional defaults keyed on EffectiveWidth. With Width
            // the field is given a Length of 500 mm, and with NumberOfThickness it is given the
            // plain number 5.0. For example, an EffectiveWidth of NumberOfThickness matches only
            // the second validator, so 5.0 is the value it can write.
            RuleFor(x => x.WidthLeftForCheck)
                  .SetValidator(CreateDefaultWhenValidator(instance =>
                   {
                       instance.WidthLeftForCheck = Length.FromMillimeters(500);
                   }, instance =>
                   {
                       return instance.EffectiveWidth;
                   }, RibWidth.Width, false))
                  .SetValidator(CreateDefaultWhenValidator(instance =>
                   {
                       instance.WidthLeftForCheck = 5.0;
                   }, instance =>
                   {
                       return instance.EffectiveWidth;
                   }, RibWidth.NumberOfThickness, false));

            // This is the same Width and NumberOfThickness pair as the left check width, with the
            // same values.
            RuleFor(x => x.WidthRightForCheck)
                  .SetValidator(CreateDefaultWhenValidator(instance =>
                   {
                       instance.WidthRightForCheck = Length.FromMillimeters(500);
                   }, instance =>
                   {
                       return instance.EffectiveWidth;
                   }, RibWidth.Width, false))
                  .SetValidator(CreateDefaultWhenValidator(instance =>
                   {
                       instance.WidthRightForCheck = 5.0;
                   }, instance =>
                   {
                       return instance.EffectiveWidth;
                   }, RibWidth.NumberOfThickness, false));

            // The force widths repeat the pair with the same 500 mm and 5.0 values as the check
            // widths.
            RuleFor(x => x.WidthLeftForForces)
                  .SetValidator(CreateDefaultWhenValidator(instance =>
                  {
                      instance.WidthLeftForForces = Length.FromMillimeters(500);
                  }, instance =>
                  {
                      return instance.EffectiveWidth;
                  }, RibWidth.Width, false))
                  .SetValidator(CreateDefaultWhenValidator(instance =>
                   {
                       instance.WidthLeftForForces = 5.0;
                   }, instance =>
                   {
                       return instance.EffectiveWidth;
                   }, RibWidth.NumberOfThickness, false));

            // This is the last of the four width rules. Changing a default means editing all four
            // rules to keep them in step.
            RuleFor(x => x.WidthRightForForces)
                  .SetValidator(CreateDefaultWhenValidator(instance =>
                  {
                      instance.WidthRightForForces = Length.FromMillimeters(500);
                  }, instance =>
                  {
                      return instance.EffectiveWidth;
                  }, RibWidth.Width, false))
                  .SetValidator(CreateDefaultWhenValidator(instance =>
                   {
                       instance.WidthRightForForces = 5.0;
                   }, instance =>
                   {
                       return instance.EffectiveWidth;
                   }, RibWidth.NumberOfThickness, false));

        }
    }
}
