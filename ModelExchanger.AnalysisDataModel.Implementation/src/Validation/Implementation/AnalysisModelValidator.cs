/*
 * Runs per-object FluentValidation checks over analysis objects and turns each failing result into
 * a ValidationResult. A resolver supplies the validator registered for an object's exact runtime
 * type, and an object with no such validator gets a null result. The whole-model entry point asks
 * the sorter for the model's objects in order and validates each in Normal mode. The collection
 * entry point validates the given objects as they are, in the caller's mode. The mode reaches the
 * rules through the context's root data under the key "ValidationMode".
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using GarveNor.CodeContracts;
    using GarveNor.FluentValidation;
    using GarveNor.Validation.Messages;

    using global::FluentValidation;
    using global::FluentValidation.Validators;

    using Contracts;
    using ModelExchanger.AnalysisDataModel.Extensions;
    using ModelExchanger.AnalysisDataModel.Models;

    using Models;

    using Validation.Interfaces;

    public sealed class AnalysisModelValidator : IAnalysisModelValidator
    {
        private readonly IAnalysisModelReferenceSorter sorter;
        private readonly IAnalysisObjectValidatorResolver validatorResolver;

        public AnalysisModelValidator(
            IAnalysisObjectValidatorResolver validatorResolver,
            IAnalysisModelReferenceSorter sorter)
        {
            this.sorter = sorter;
            this.validatorResolver = validatorResolver.IsNotNull(nameof(validatorResolver));
        }

        /// <summary>
        /// Keys are added in the sorter's order, and Dictionary.Add throws if the sorter yields the
        /// same object twice. A null value means the object has no validator or passed.
        /// </summary>
        public IDictionary<IAnalysisObject, ValidationResult> Validate(AnalysisModel model)
        {
            model.IsNotNull(nameof(model));

            var validationResults = new Dictionary<IAnalysisObject, ValidationResult>();

            var sortedAnalysisObjects = this.sorter.Sort(model);

            foreach (var analysisObject in sortedAnalysisObjects)
            {
                var result = this.Validate(ValidationMode.Normal, analysisObject);
                validationResults.Add(analysisObject, result);
            }

            return validationResults;
        }

        /// <summary>Validates the specified mode.</summary>
        /// <param name="mode">The mode.</param>
        /// <param name="analysisObject">The analysis object.</param>
        /// <param name="objectIdentifier">The object identifier.</param>
        /// <returns>A GarveNor.FluentValidation.ValidationResult .</returns>
        public ValidationResult Validate(
            ValidationMode mode,
            IAnalysisObject analysisObject,
            IObjectIdentifier objectIdentifier = null)
        {
            mode.IsDefined(nameof(mode));
            analysisObject.IsNotNull(nameof(analysisObject));

            // Lookup is by exact runtime type, so null here means no validator was registered for
            // that concrete class, and the object is left unchecked.
            var validator = this.validatorResolver.GetValidatorForType(analysisObject.GetType());
            if (validator != null)
            {
                var fluentValidationResult = validator.Validate(
                    new ValidationContext<IAnalysisObject>(analysisObject)
                        { RootContextData = { { "ValidationMode", mode } } });

                if (!fluentValidationResult.IsValid)
                {
                    // An identifier supplied by the caller wins; otherwise one is built from the
                    // object, and only after failures are known.
                    objectIdentifier = objectIdentifier ?? analysisObject.ToObjectIdentifier();

                    // A failure with a blank property name is reported under the type name
                    // instead, e.g. "ModelInformation". Missing placeholder values become an empty
                    // dictionary.
                    var errors = fluentValidationResult.Errors.Select(
                        error => new ValidationMessageBase(
                            string.IsNullOrWhiteSpace(error.PropertyName)
                                ? analysisObject.GetType().Name
                                : error.PropertyName,
                            error.ErrorMessage,
                            error.ErrorCode,
                            error.FormattedMessagePlaceholderValues as IDictionary<string, object>
                            ?? new Dictionary<string, object>()));

                    var mappedSeverity =
                        fluentValidationResult.Errors.Select(
                            x => this.MapFluentValidationSeverity(x));

                    // IsValid is false only when Errors is non-empty, so Min always has input; it
                    // picks the lowest underlying value of the mapped enum.
                    var severity = mappedSeverity.Min();

                    return new ValidationResult(
                        objectIdentifier,
                        errors.ToArray(),
                        severity);
                }
            }

            return null;
        }

        private ValidationMessageSeverity MapFluentValidationSeverity(global::FluentValidation.Results.ValidationFailure failure)
        {
            // Any Severity value outside the three handled ones throws instead of being mapped.
            return failure.Severity switch
            {
                Severity.Error => ValidationMessageSeverity.Error,
                Severity.Warning => ValidationMessageSeverity.Warning,
                Severity.Info => ValidationMessageSeverity.Information,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        public IDictionary<IAnalysisObject, ValidationResult> Validate(
            ValidationMode mode,
            IReadOnlyCollection<IAnalysisObject> analysisObjects)
        {
            analysisObjects.IsNotNull(nameof(analysisObjects));

            // ToDictionary throws on a repeated object; a value is null when its object has no
            // validator or passes.
            return analysisObjects.ToDictionary(obj => obj, obj => this.Validate(mode, obj));
        }
    }
}
