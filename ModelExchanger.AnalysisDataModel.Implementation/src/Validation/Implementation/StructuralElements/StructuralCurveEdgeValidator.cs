/*
 * Validates a StructuralCurveEdge by requiring a 2D member and a Segments collection that is
 * neither null nor empty. Unlike the connection validators, it adds no coordinate-definition or
 * constraint rules.
 */
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
    #region Using Directives

    using FluentValidation;

    #endregion

    /// <summary>
    ///     Validator for the <see cref="StructuralCurveEdge" /> type.
    /// </summary>
    public sealed class StructuralCurveEdgeValidator
        : AnalysisObjectValidator<StructuralCurveEdge>
    {
        /// <summary>
        ///     A constructor for <see cref="StructuralCurveEdgeValidator" />.
        /// </summary>
        /// <param name="referenceValidator">
        ///     Reference validator for validating <see cref="StructuralCurveEdge" />.
        /// </param>
        public StructuralCurveEdgeValidator(
            IReferenceValidator<StructuralCurveEdge> referenceValidator)
            : base(referenceValidator)
        {
            this.RuleFor(instance => instance.Member2D)
                .NotNull();
            this.RuleFor(instance => instance.Segments)
                .NotNull();
            // The When guard limits the Count check to a non-null Segments, so a null value
            // produces only the NotNull error above, while an empty collection fails here with the
            // custom message.
            this.RuleFor(instance => instance.Segments)
                .Must(instance => instance.Count > 0)
                .When(instance => instance.Segments != null)
                .WithMessage("At least one segment needs to be provided");
        }
    }
}
