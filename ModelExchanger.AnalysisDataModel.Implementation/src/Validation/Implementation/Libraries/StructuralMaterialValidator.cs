/*
 * Validates a structural material. Its Type must be a defined MaterialType and its Quality must
 * not be empty. DesignProperties may be null or blank. Otherwise each ";"-separated entry must
 * split on "|" into exactly two parts, and every bad entry adds its own failure.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Libraries;
using FluentValidation;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Libraries
{
    /// <summary>
    /// Validator for <see cref="StructuralMaterial"/>
    /// </summary>
    /// <seealso cref="AnalysisObjectValidator{T}" />
    public sealed class StructuralMaterialValidator : AnalysisObjectValidator<StructuralMaterial>
    {
        
        #region Constructors

        public StructuralMaterialValidator(IReferenceValidator<StructuralMaterial> referenceValidator) : base(referenceValidator)
        {
            RuleFor(x => x.Type).IsInEnum<StructuralMaterial, MaterialType>();
            RuleFor(x => x.Quality).NotEmpty();

            RuleFor(x => x.DesignProperties).Custom((input, ctx) =>
            {
                // Null, empty or whitespace-only DesignProperties adds no failure.
                if (string.IsNullOrWhiteSpace(input)) return;

                // Example: "E|210000;nu|0.3" gives two entries of two parts each and passes, while
                // "E|210000;" ends with an empty entry that splits into one part and fails.
                var designPropertyValues = input.Split(';');
                foreach (var val in designPropertyValues)
                {
                    // Trim removes spaces around the entry only, not around the label or value, so
                    // "a | b" still counts as two parts.
                    var splitValue = val.Trim().Split('|');
                    // "a|b|c" has three parts and also fails; the failure's attempted value shows
                    // the whole input and the offending entry.
                    if (splitValue.Length != 2)
                        ctx.AddFailure(new FluentValidation.Results.ValidationFailure("DesignProperties", "DesignProperties has an incorrect format. Expected format:\"label|value\" separated by \";\" when multiple values", input + " --> " + val) { ErrorCode = "CustomValidator" });
                }
            });
        }

        #endregion
    }
}
