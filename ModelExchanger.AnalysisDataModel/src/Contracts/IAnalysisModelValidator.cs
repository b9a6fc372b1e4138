using System.Collections.Generic;
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Validates analysis objects with the validator registered for their type.
    /// </summary>
    public interface IAnalysisModelValidator
    {
        /// <summary>
        /// Validates every object of the model.
        /// </summary>
        /// <returns>For each object, its validation result; null when it is valid.</returns>
        IDictionary<IAnalysisObject, ValidationResult> Validate(AnalysisModel model);

        /// <summary>
        /// Validates one object.
        /// </summary>
        /// <param name="mode">Why the object is validated (added, updated, whole model).</param>
        /// <param name="analysisObject">The object.</param>
        /// <param name="objectIdentifier">How the object is named in the messages; by default its own type, Id and name.</param>
        /// <returns>The validation result; null when the object is valid.</returns>
        ValidationResult Validate(ValidationMode mode, IAnalysisObject analysisObject, IObjectIdentifier objectIdentifier = null);
    }
}
