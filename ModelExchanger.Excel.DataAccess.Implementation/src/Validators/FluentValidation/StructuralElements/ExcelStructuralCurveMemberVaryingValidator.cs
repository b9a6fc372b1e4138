/*
 * Checks a curve member whose cross sections vary along its length, where CrossSections, Spans and
 * Alignments are parallel arrays read by the same index. Every rule except the CrossSections null
 * check is nested under CrossSections being non-null, so the Spans and Alignments rules can read
 * CrossSections.Length without a guard. Failures carry the property name and an error code, and
 * per-entry messages number entries from 1.
 */
using GarveNor.Mappers;
using FluentValidation;
using FluentValidation.Results;
using FluentValidation.Validators;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using System;
using System.Linq;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
    public sealed class ExcelStructuralCurveMemberVaryingValidator : ExcelBaseValidator<ExcelStructuralCurveMemberVarying>
    {
        public ExcelStructuralCurveMemberVaryingValidator(IEnumMapper enumMapper) : base(enumMapper)
        {
            RuleFor(instance => instance.CrossSections).NotNull();

            // The Spans and Alignments rules sit inside this block as well, so when CrossSections
            // is null only its NotNull failure is reported.
            When(instance => instance.CrossSections != null, () =>
            {
                RuleFor(instance => instance.CrossSections).Custom((crossSections, context) =>
                {
                    // The whole instance is fetched so a blank cross section can be judged against
                    // the span and alignment at the same index.
                    var m = context.InstanceToValidate as ExcelStructuralCurveMemberVarying;

                    // An empty or all-blank array gives one failure and skips the per-index check,
                    // so the user does not also get one message per blank cell.
                    if (crossSections.Length == 0 || crossSections.All(x => string.IsNullOrWhiteSpace(x)))
                    {
                        context.AddFailure(new ValidationFailure("CrossSections", $"At least 1 cross section must be used.") { ErrorCode = "NotEmptyValidator" });
                    }
                    else
                    {
                        for (var i = 0; i < crossSections.Length; i++)
                        {
                            // A blank entry is an error only when its row is otherwise filled,
                            // with a span value and a non-null alignment; the length checks keep
                            // shorter Spans or Alignments arrays from throwing. For example,
                            // CrossSections ["A", "", "B"] with Spans [0.3, 0.4, 0.3] and three
                            // alignments reports "Cross section 2 is required.", while the same
                            // data with Spans[1] null reports nothing.
                            if (string.IsNullOrWhiteSpace(crossSections[i]) && m.Spans != null && i < m.Spans.Length && m.Spans[i].HasValue && m.Alignments != null && i < m.Alignments.Length && m.Alignments[i] != null)
                            {
                                context.AddFailure(new ValidationFailure("CrossSections", $"Cross section {i + 1} is required.") { ErrorCode = "NotEmptyValidator" });
                            }
                        }
                    }
                });

                RuleFor(instance => instance.Spans).NotNull();
                When(instance => instance.Spans != null, () =>
                {
                    RuleFor(instance => instance.Spans).Custom((spans, context) =>
                    {
                        var m = (ExcelStructuralCurveMemberVarying)context.InstanceToValidate;

                        // A count mismatch is reported, but the sum check below still runs.
                        if (spans.Length != m.CrossSections.Length)
                        {
                            context.AddFailure(new ValidationFailure("Spans", $"There should be as many spans as there are cross sections.") { ErrorCode = "IncorrectVariableColumnCountValidator" });
                        }

                        // Null spans are left out of the sum and the 0.00001 tolerance absorbs
                        // rounding, so [0.3, 0.3, 0.4] passes while [0.5, 0.4] sums to 0.9 and
                        // fails.
                        if (Math.Abs(spans.Sum().GetValueOrDefault() - 1) > 0.00001)
                        {
                            context.AddFailure(new ValidationFailure("Spans", $"The sum of all spans should be equal to 1.") { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
                        }
                    });
                });

                RuleFor(instance => instance.Alignments).NotNull();

                When(instance => instance.Alignments != null, () =>
                {
                    RuleFor(instance => instance.Alignments).Custom((alignments, context) =>
                    {
                        var m = (ExcelStructuralCurveMemberVarying)context.InstanceToValidate;

                        if (alignments.Length != m.CrossSections.Length)
                        {
                            context.AddFailure(new ValidationFailure("Alignments", $"There should be as many alignments as there are cross sections.") { ErrorCode = "IncorrectVariableColumnCountValidator" });
                        }

                        // Null alignments are skipped, and only a non-null text that the mapper
                        // cannot turn into a CurveAlignment is flagged, for example "Alignment 3
                        // is not valid." for the third entry.
                        for (var i = 0; i < alignments.Length; i++)
                        {
                            var item = alignments[i];
                            if (item != null)
                            {
                                var enumValue = enumMapper.StringToEnum<CurveAlignment?>(item);
                                if (!enumValue.HasValue)
                                {
                                    context.AddFailure(new ValidationFailure("Alignments", $"Alignment {i + 1} is not valid.") { ErrorCode = "EnumIsDefinedValidator" });
                                }
                            }
                        }
                    });
                });
            });
        }
    }
}
