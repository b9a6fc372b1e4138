/*
 * Validates a rigid-link connection read from Excel. Nodes must be non-empty, and the
 * hinges-position field gets an enum check built with an action that writes HingesPosition.Null.
 * Shared type and constraint rules run through extension methods with the enum mapper. Then each
 * of the six translation and rotation resistances is checked against the constraint type mapped
 * from its own axis's type field.
 */
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
    public sealed class ExcelRelConnectsRigidLinkValidator : ExcelBaseValidator<ExcelRelConnectsRigidLink>
    {
        #region Constructors

        public ExcelRelConnectsRigidLinkValidator(IEnumMapper enumMapper) : base(enumMapper)
        {
            RuleFor(m => m.Nodes).NotEmpty();
            // The fallback stores the enum's name through ToString, because the model keeps this
            // field as a string.
            RuleFor(m => m.HingesPosition).SetValidator(CreateEnumIsDefinedWithDefaultValidator<HingesPosition>(x => x.HingesPosition = HingesPosition.Null.ToString()));


            this.ValidateTypes<ExcelRelConnectsRigidLink, ForcePerLength?, RotationalStiffness?>(EnumMapper);
            this.ValidateConstraint<ExcelRelConnectsRigidLink, ForcePerLength?, RotationalStiffness?>(EnumMapper);

            // The mapper turns the axis type into a constraint type, and
            // NeededResistance().Validate is given an action that sets this axis's resistance to
            // null.
            RuleFor(model => model.TranslationXResistance)
                .SetValidator(CreateRequiredWhenValidator((model, mapper) => model.TranslationXType.GetConstraintType(mapper).NeededResistance().Validate(() => model.TranslationXResistance = null)));

            RuleFor(model => model.TranslationYResistance)
                .SetValidator(CreateRequiredWhenValidator((model, mapper) => model.TranslationYType.GetConstraintType(mapper).NeededResistance().Validate(() => model.TranslationYResistance = null)));

            RuleFor(model => model.TranslationZResistance)
                .SetValidator(CreateRequiredWhenValidator((model, mapper) => model.TranslationZType.GetConstraintType(mapper).NeededResistance().Validate(() => model.TranslationZResistance = null)));

            RuleFor(model => model.RotationXResistance)
                .SetValidator(CreateRequiredWhenValidator((model, mapper) => model.RotationXType.GetConstraintType(mapper).NeededResistance().Validate(() => model.RotationXResistance = null)));

            RuleFor(model => model.RotationYResistance)
                .SetValidator(CreateRequiredWhenValidator((model, mapper) => model.RotationYType.GetConstraintType(mapper).NeededResistance().Validate(() => model.RotationYResistance = null)));

            // Every lambda must name the same axis for both the type and the resistance it clears,
            // or a rule would read or clear the wrong field.
            RuleFor(model => model.RotationZResistance)
                .SetValidator(CreateRequiredWhenValidator((model, mapper) => model.RotationZType.GetConstraintType(mapper).NeededResistance().Validate(() => model.RotationZResistance = null)));
        }



        #endregion
    }
}
