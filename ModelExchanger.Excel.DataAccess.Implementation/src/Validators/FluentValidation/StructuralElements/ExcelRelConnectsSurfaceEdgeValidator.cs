/*
 * Validates one imported row that connects a 2D member to a surface edge, building every rule once
 * in the constructor from the helper factories this class inherits. The member and edge must be
 * present. Each of the six translation and rotation constraint types is checked as a
 * ConstraintType name and comes with a default. A stiffness is tied to its own type being
 * Flexible. The position along the edge is checked according to CoordinateDefinition and Origin,
 * with separate treatment for relative and absolute coordinates.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
    using GarveNor.Mappers;
    using GarveNor.FluentValidation;
    using global::FluentValidation;
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

    /// <summary>
    /// Class ExcelRelConnectsSurfaceEdgeValidator.
    /// Implements the <see cref="ExcelBaseValidator{ExcelRelConnectsSurfaceEdge}" />
    /// </summary>
    /// <seealso cref="ExcelBaseValidator{ExcelRelConnectsSurfaceEdge}" />
    public sealed class ExcelRelConnectsSurfaceEdgeValidator : ExcelBaseValidator<ExcelRelConnectsSurfaceEdge>
    {
        #region  Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelRelConnectsSurfaceEdgeValidator"/> class.
        /// </summary>
        public ExcelRelConnectsSurfaceEdgeValidator(IEnumMapper enumMapper)
            : base(enumMapper)
        {
            // NotEmpty fails on a null or empty Member2D, while Edge only has to be non-null.
            this.RuleFor(x => x.Member2D).NotEmpty();
            this.RuleFor(x => x.Edge).NotNull();

            // Each default lambda stores the enum name as text because the model holds these types
            // as strings; RotationXType alone gets Rigid, and every other axis gets Free.
            this.RuleFor(x => x.TranslationXType).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<ConstraintType>(x => x.TranslationXType = ConstraintType.Free.ToString()));
            this.RuleFor(x => x.TranslationYType).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<ConstraintType>(x => x.TranslationYType = ConstraintType.Free.ToString()));
            this.RuleFor(x => x.TranslationZType).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<ConstraintType>(x => x.TranslationZType = ConstraintType.Free.ToString()));
            this.RuleFor(x => x.RotationXType).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<ConstraintType>(x => x.RotationXType = ConstraintType.Rigid.ToString()));
            this.RuleFor(x => x.RotationYType).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<ConstraintType>(x => x.RotationYType = ConstraintType.Free.ToString()));
            this.RuleFor(x => x.RotationZType).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<ConstraintType>(x => x.RotationZType = ConstraintType.Free.ToString()));

            // FluentValidation runs rules in declaration order, so any default the type rules
            // above write is in place before these stiffness rules read the type. The property
            // name passed in is the one the message can refer to, and the reset lambda sets the
            // stiffness to null.
            this.RuleFor(x => x.TranslationXStiffness).SetValidator(this.CreateRequiredWhenValidator(x => x.TranslationXType, nameof(ExcelRelConnectsSurfaceEdge.TranslationXType), ConstraintType.Flexible, resetAction: x => x.TranslationXStiffness = null));
            this.RuleFor(x => x.TranslationYStiffness).SetValidator(this.CreateRequiredWhenValidator(x => x.TranslationYType, nameof(ExcelRelConnectsSurfaceEdge.TranslationYType), ConstraintType.Flexible, resetAction: x => x.TranslationYStiffness = null));
            this.RuleFor(x => x.TranslationZStiffness).SetValidator(this.CreateRequiredWhenValidator(x => x.TranslationZType, nameof(ExcelRelConnectsSurfaceEdge.TranslationZType), ConstraintType.Flexible, resetAction: x => x.TranslationZStiffness = null));
            this.RuleFor(x => x.RotationXStiffness).SetValidator(this.CreateRequiredWhenValidator(x => x.RotationXType, nameof(ExcelRelConnectsSurfaceEdge.RotationXType), ConstraintType.Flexible, resetAction: x => x.RotationXStiffness = null));
            this.RuleFor(x => x.RotationYStiffness).SetValidator(this.CreateRequiredWhenValidator(x => x.RotationYType, nameof(ExcelRelConnectsSurfaceEdge.RotationYType), ConstraintType.Flexible, resetAction: x => x.RotationYStiffness = null));
            this.RuleFor(x => x.RotationZStiffness).SetValidator(this.CreateRequiredWhenValidator(x => x.RotationZType, nameof(ExcelRelConnectsSurfaceEdge.RotationZType), ConstraintType.Flexible, resetAction: x => x.RotationZStiffness = null));

            // Like the type rules, these rules sit above the point rules that read
            // CoordinateDefinition, so a default written here is seen by those rules.
            this.RuleFor(x => x.CoordinateDefinition).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<CoordinateDefinition>(x => x.CoordinateDefinition = CoordinateDefinition.Relative.ToString()));
            this.RuleFor(x => x.Origin).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<Origin>(x => x.Origin = Origin.FromStart.ToString()));

            // The three validators are chained on one rule and split by CoordinateDefinition. For
            // Relative, StartPoint can receive 0 and is checked against the bounds 0 and 1, so a
            // value of 0.5 means halfway along the edge. For Absolute, a value is required, and no
            // range is applied.
            this.RuleFor(x => x.StartPoint).SetValidator(this.CreateDefaultWhenValidator<CoordinateDefinition>(x => x.StartPoint = 0d, x => x.CoordinateDefinition, CoordinateDefinition.Relative))
                .SetValidator(this.CreateRequiredWhenValidator(x => x.CoordinateDefinition, nameof(ExcelRelConnectsSurfaceEdge.CoordinateDefinition), CoordinateDefinition.Absolute))
                .SetValidator(this.CreateRangeWhenValidator(0, 1, x => x.CoordinateDefinition, nameof(ExcelRelConnectsSurfaceEdge.CoordinateDefinition), CoordinateDefinition.Relative));
            // EndPoint follows the same pattern as StartPoint, but its relative default is 1, so a
            // relative row with both defaults covers the edge from 0 to 1.
            this.RuleFor(x => x.EndPoint).SetValidator(this.CreateDefaultWhenValidator<CoordinateDefinition>(x => x.EndPoint = 1d, x => x.CoordinateDefinition, CoordinateDefinition.Relative))
                .SetValidator(this.CreateRequiredWhenValidator(x => x.CoordinateDefinition, nameof(ExcelRelConnectsSurfaceEdge.CoordinateDefinition), CoordinateDefinition.Absolute))
                .SetValidator(this.CreateRangeWhenValidator(0, 1, x => x.CoordinateDefinition, nameof(ExcelRelConnectsSurfaceEdge.CoordinateDefinition), CoordinateDefinition.Relative));
        }

        #endregion
    }
}
