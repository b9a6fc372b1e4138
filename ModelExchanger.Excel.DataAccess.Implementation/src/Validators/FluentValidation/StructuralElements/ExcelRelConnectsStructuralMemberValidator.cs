/*
 * Defines FluentValidation rules for a spreadsheet row that links a structural member to a
 * connection. The member reference must not be empty. The position and the six constraint-type
 * text fields are each checked against an enum, with a callback that writes a fallback value. Each
 * of the six stiffness values is tied to its matching constraint type. All rules are set up once,
 * in the constructor, through helper factories on the base class, which receives the enum mapper.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
    using GarveNor.Mappers;
    using GarveNor.FluentValidation;
    using global::FluentValidation;
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

    public sealed class ExcelRelConnectsStructuralMemberValidator : ExcelBaseValidator<ExcelRelConnectsStructuralMember>
    {
        /// <summary>
        /// The rules are added in order, so each stiffness rule comes after the constraint-type
        /// rule it reads, and that type's fallback has been declared first.
        /// </summary>
        public ExcelRelConnectsStructuralMemberValidator(IEnumMapper enumMapper)
            : base(enumMapper)
        {
            this.RuleFor(m => m.Member).NotEmpty();
            // The callback stores the enum name as text, so Position becomes the string form of
            // Position.End rather than the enum value itself.
            this.RuleFor(m => m.Position).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<Position>(m =>
                {
                    m.Position = Position.End.ToString();
                }));
            this.RuleFor(m => m.TranslationXType).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<ConstraintType>(m =>
                {
                    m.TranslationXType = ConstraintType.Free.ToString();
                }));
            this.RuleFor(m => m.TranslationYType).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<ConstraintType>(m => m.TranslationYType = ConstraintType.Free.ToString()));
            this.RuleFor(m => m.TranslationZType).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<ConstraintType>(m => m.TranslationZType = ConstraintType.Free.ToString()));
            this.RuleFor(m => m.RotationXType).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<ConstraintType>(m => m.RotationXType = ConstraintType.Free.ToString()));
            // RotationYType is the only constraint that falls back to Rigid; the other five
            // translation and rotation types fall back to Free.
            this.RuleFor(m => m.RotationYType).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<ConstraintType>(m => m.RotationYType = ConstraintType.Rigid.ToString()));
            this.RuleFor(m => m.RotationZType).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<ConstraintType>(m => m.RotationZType = ConstraintType.Free.ToString()));
            // Each stiffness rule passes its constraint-type selector, that property's name for
            // messages, ConstraintType.Flexible and false. The callback clears the stiffness to
            // null.
            this.RuleFor(m => m.TranslationXStiffness).SetValidator(this.CreateRequiredWhenValidator(x => x.TranslationXType, nameof(ExcelRelConnectsStructuralMember.TranslationXType), ConstraintType.Flexible, false, m => m.TranslationXStiffness = null));
            this.RuleFor(m => m.TranslationYStiffness).SetValidator(this.CreateRequiredWhenValidator(x => x.TranslationYType, nameof(ExcelRelConnectsStructuralMember.TranslationYType), ConstraintType.Flexible, false, m => m.TranslationYStiffness = null));
            this.RuleFor(m => m.TranslationZStiffness).SetValidator(this.CreateRequiredWhenValidator(x => x.TranslationZType, nameof(ExcelRelConnectsStructuralMember.TranslationZType), ConstraintType.Flexible, false, m => m.TranslationZStiffness = null));
            this.RuleFor(m => m.RotationXStiffness).SetValidator(this.CreateRequiredWhenValidator(x => x.RotationXType, nameof(ExcelRelConnectsStructuralMember.RotationXType), ConstraintType.Flexible, false, m => m.RotationXStiffness = null));
            this.RuleFor(m => m.RotationYStiffness).SetValidator(this.CreateRequiredWhenValidator(x => x.RotationYType, nameof(ExcelRelConnectsStructuralMember.RotationYType), ConstraintType.Flexible, false, m => m.RotationYStiffness = null));
            this.RuleFor(m => m.RotationZStiffness).SetValidator(this.CreateRequiredWhenValidator(x => x.RotationZType, nameof(ExcelRelConnectsStructuralMember.RotationZType), ConstraintType.Flexible, false, m => m.RotationZStiffness = null));
        }
    }
}
