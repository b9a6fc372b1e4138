/*
 * Registers rules for a RelConnectsSurfaceEdge relation: the 2D member must be set, the edge index
 * must pass IsValidEdgeIndex, and the shared coordinate-definition and constraint rules are
 * appended. Unlike the member relation validator, the constraint rules here use Pressure and
 * RotationalStiffnessPerLength as their nullable quantity types.
 */
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
    #region Using Directives

    using FluentValidation;

    #endregion

    /// <summary>
    ///     Validator for the <see cref="RelConnectsSurfaceEdge" /> type.
    /// </summary>
    public sealed class RelConnectsSurfaceEdgeValidator
        : AnalysisObjectValidator<RelConnectsSurfaceEdge>
    {
        /// <summary>
        ///     A constructor for <see cref="RelConnectsSurfaceEdgeValidator" />.
        /// </summary>
        /// <param name="referenceValidator">
        ///     Reference validator for validating <see cref="RelConnectsSurfaceEdge" />.
        /// </param>
        public RelConnectsSurfaceEdgeValidator(
            IReferenceValidator<RelConnectsSurfaceEdge> referenceValidator)
            : base(referenceValidator)
        {
            this.RuleFor(x => x.Member2D)
                .NotNull();
            // Edge is checked by the IsValidEdgeIndex property-validator extension rather than an
            // inline range rule, so the accepted index values are defined there.
            this.RuleFor(x => x.Edge)
                .IsValidEdgeIndex();

            this.AddCoordinateDefinitionValidationRules();
            this.AddConstraintValidationRules<RelConnectsSurfaceEdge, Pressure?, RotationalStiffnessPerLength?>();
        }
    }
}
