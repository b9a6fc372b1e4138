/*
 * Validates StructuralCurveMemberVarying objects with FluentValidation rules, added to the
 * reference checks of the base validator. The constructor requires Segments to be non-null. It
 * registers the remaining rules only under a non-null condition, so their lambdas can read
 * Segments directly. Those rules check that at least one segment exists and that the segment spans
 * add up to 1. They also check each segment's alignment and that its two cross sections match in
 * type and, where both have one, in shape.
 */
using System;
using System.Linq;

using FluentValidation;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
    /// <summary>
    /// Validator for the analysis object StructuralCurveMemberVarying.
    /// </summary>
    [CLSCompliant(false)]
    public sealed class StructuralCurveMemberVaryingValidator : AnalysisObjectValidator<StructuralCurveMemberVarying>
    {
        /// <summary>
        /// A new instance of the StructuralCurveMemberVaryingValidator class.
        /// </summary>
        /// <param name="referenceValidator">The Reference validator.</param>
        public StructuralCurveMemberVaryingValidator(IReferenceValidator<StructuralCurveMemberVarying> referenceValidator)
            : base(referenceValidator)
        {
            RuleFor(instance => instance.Segments).NotNull();

            // AddSegmentRules runs once while the validator is built, and the When condition is
            // checked again each time an instance is validated.
            When(instance => instance.Segments != null, AddSegmentRules);
        }

        private void AddSegmentRules()
        {
            RuleFor(instance => instance.Segments)
                .Must(value => value.Count > 0)
                .WithMessage("At least 1 segment must be provided.");

            // Spans 0.3 and 0.7 sum to 1.0 and pass, while 0.5 and 0.4 sum to 0.9, a difference of
            // 0.1, and fail. The Count guard stops an empty list, whose sum is 0, from also
            // failing this rule.
            RuleFor(instance => instance.Segments)
                .Must(value => Math.Abs(value.Sum(x => x.Span) - 1) < 1e-5)
                .When(instance => instance.Segments.Count > 0)
                .WithMessage("The sum of spans of all segments must be exactly 1.");

            RuleFor(instance => instance.Segments)
                .ForEach(segment =>
                {
                    // Enum.IsDefined rejects numeric values cast to CurveAlignment that match no
                    // named member.
                    segment
                        .Must(value => Enum.IsDefined(typeof(CurveAlignment), value.Alignment) == true)
                        .WithErrorCode("EnumIsDefinedValidator")
                        .WithMessage("The alignment value is not valid.");

                    segment
                        .Must(value =>
                        {
                            // When both ends hold the same reference, the segment passes at once
                            // and no properties are read.
                            if (ReferenceEquals(value.CrossSectionBegin, value.CrossSectionEnd))
                            {
                                return true;
                            }

                            if (value.CrossSectionBegin.CrossSectionType != value.CrossSectionEnd.CrossSectionType)
                            {
                                return false;
                            }

                            return true;
                        })
                        .WithMessage("The cross sections used in a segment must be of the same type.");

                    segment
                        .Must(value =>
                        {
                            if (ReferenceEquals(value.CrossSectionBegin, value.CrossSectionEnd))
                            {
                                return true;
                            }

                            // Shapes are compared only when both ends implement
                            // IStructuralCrossSectionWithShape. Any other pairing passes this
                            // rule.
                            if (value.CrossSectionBegin is IStructuralCrossSectionWithShape cross && value.CrossSectionEnd is IStructuralCrossSectionWithShape next)
                            {
                                return cross.Shape == next.Shape;
                            }

                            return true;
                        })
                        .WithMessage("The cross sections used in a segment must have the same shape.");
                });
        }
    }
}
