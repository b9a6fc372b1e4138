using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Interfaces.Models;

namespace ModelExchanger.AnalysisDataModel.Models
{
    /// <summary>
    /// Represents a model containing all analysis objects (e.g. structual data, results, etc.)
    /// </summary>
    /// <seealso cref="ModelExchanger.AnalysisDataModel.Interfaces.Models.IAnalysisModel&lt;ModelExchanger.AnalysisDataModel.Interfaces.IAnalysisObject&gt;" />
    /// <seealso cref="System.Collections.Generic.IReadOnlyCollection&lt;ModelExchanger.AnalysisDataModel.Interfaces.IAnalysisObject&gt;" />
    public sealed class AnalysisModel : IAnalysisModel<IAnalysisObject>
    {
        #region Properties

        /// <summary>
        /// Gets the project information (author, purpose, etc.) of the model.
        /// </summary>
        /// <value>
        /// The project information of the model.
        /// </value>
        public ProjectInformation ProjectInformation { get; internal set; }

        /// <summary>
        /// Gets the model information (selected properties, units, etc.).
        /// </summary>
        /// <value>
        /// The model information.
        /// </value>
        public ModelInformation ModelInformation { get; internal set; }

        /// <summary>
        /// Gets a structural analysis model containing all structural data of the analysis.
        /// </summary>
        /// <value>
        /// The structural analysis model.
        /// </value>
        public StructuralAnalysisModel StructuralAnalysisModel { get; } = new StructuralAnalysisModel();

        /// <summary>
        /// Gets a results analysis model containing all analysis results of the model.
        /// </summary>
        /// <value>
        /// The results analysis model.
        /// </value>
        public ResultsAnalysisModel ResultsAnalysisModel { get; } = new ResultsAnalysisModel();

        /// <summary>
        /// Lookup of every object in the model by its Id. Nothing in this class fills or reads it,
        /// so it has to be kept in step with the child models wherever objects are added or
        /// removed.
        /// </summary>
        internal IDictionary<Guid, IAnalysisObject> DictionaryById { get; } = new Dictionary<Guid, IAnalysisObject>();

        #endregion

        #region Enumerables

        /// <summary>
        /// The internal collection of analysis objects.
        /// </summary>
        public IEnumerator<IAnalysisObject> GetEnumerator()
        {
            // Project and model information come first so that enumeration order is: project info,
            // model info, structural objects, results. Each header entry is skipped while it is
            // null, which keeps this in line with Count.
            var modelInfoSet = new List<IAnalysisObject>();

            if (ProjectInformation != null)
                modelInfoSet.Add(ProjectInformation);

            if (ModelInformation != null)
                modelInfoSet.Add(ModelInformation);

            // The structural and results parts are concatenated lazily, so changing either child
            // model while this enumerator is in use will fail as soon as the enumeration reaches
            // it.
            return modelInfoSet.Concat(StructuralAnalysisModel)
                .Concat(ResultsAnalysisModel.OfType<IAnalysisObject>())
                .GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Gets the number of analysis objects of the model.
        /// </summary>
        /// <value>
        /// The count of analysis objects.
        /// </value>
        public int Count => StructuralAnalysisModel.Count + ResultsAnalysisModel.Count + (ProjectInformation != null ? 1 : 0) + (ModelInformation != null ? 1 : 0);

        /// <summary>
        /// Gets the analysis objects of the model that are instances of the given type (the type itself, a
        /// derived type or an implemented interface). The result is a copy, so the model may change while it is
        /// walked.
        /// </summary>
        /// <param name="analysisObjectType">The type to filter by.</param>
        /// <returns>The matching analysis objects, in enumeration order.</returns>
        public IReadOnlyList<IAnalysisObject> OfType(Type analysisObjectType)
        {
            Guard.IsNotNull(analysisObjectType, nameof(analysisObjectType));

            return this.Where(analysisObjectType.IsInstanceOfType).ToArray();
        }
        #endregion

        #region Validation

        /// <summary>
        /// Validation results grouped by object Id. An object without results has no entry at all,
        /// never an empty list, because the clear methods remove the key once its list becomes
        /// empty.
        /// </summary>
        private readonly IDictionary<Guid, List<ValidationResult>> validationResults = new Dictionary<Guid, List<ValidationResult>>();

        /// <summary>
        /// Gets all model validation results.
        /// </summary>
        /// <value>
        /// The validation results of the model.
        /// </value>
        public IReadOnlyCollection<ValidationResult> ValidationResults => validationResults
                                                                         .SelectMany(x => x.Value)
                                                                         .ToList();

        /// <summary>
        /// Gets all model validation results with <see cref="ValidationMessageSeverity.Warning"/> severity.
        /// </summary>
        /// <value>
        /// The validation results of the model with warning severity.
        /// </value>
        public IReadOnlyCollection<ValidationResult> Warnings => validationResults
                                                                .SelectMany(x => x.Value)
                                                                .Where(ve => ve.Severity == ValidationMessageSeverity.Warning)
                                                                .ToArray();

        /// <summary>
        /// Gets all model validation results with <see cref="ValidationMessageSeverity.Error"/> severity.
        /// </summary>
        /// <value>
        /// The validation results of the model with error severity.
        /// </value>
        public IReadOnlyCollection<ValidationResult> Errors => validationResults
                                                              .SelectMany(x => x.Value)
                                                              .Where(ve => ve.Severity == ValidationMessageSeverity.Error)
                                                              .ToArray();

        /// <summary>
        /// Gets all model validation results with <see cref="ValidationMessageSeverity.Information"/> severity.
        /// </summary>
        /// <value>
        /// The validation results of the model with information severity.
        /// </value>
        public IReadOnlyCollection<ValidationResult> Infos => validationResults
                                                             .SelectMany(x => x.Value)
                                                             .Where(x => x.Severity == ValidationMessageSeverity.Information)
                                                             .ToArray();

        /// <summary>
        /// Gets a string containing all validation messages.
        /// </summary>
        /// <returns>The validation messages of the model.</returns>
        public string GetValidationMessages()
        {
            var sb = new StringBuilder();
            // The leading blank line means the returned text is never empty, even when there is
            // nothing to report.
            sb.AppendLine();

            // Pending objects may have no results yet, so this warning is the only hint that
            // validation has not run. It is lost when results exist, because the formatted results
            // are returned instead of this builder.
            if (ObjectValidationState.Any(x => x.Value == ValidationState.Pending))
                sb.AppendLine("The model contains objects that are pending validation. Please validate the model first.");

            if (validationResults.Count == 0)
                return sb.ToString();

            // Formats every result of every object, whatever its severity.
            return ValidationResult.Format(validationResults.SelectMany(x => x.Value).ToList());
        }

        internal void ClearValidationResults()
        {
            validationResults.Clear();
        }

        internal void ClearValidationResultsFor(Guid objId)
        {
            // Clearing an object that has no results does nothing.
            if (validationResults.ContainsKey(objId))
                validationResults.Remove(objId);
        }

        internal void ClearValidationResultsFor(Guid objId, ValidationMessageSeverity severity)
        {
            if (validationResults.ContainsKey(objId))
            {
                var results = validationResults[objId];

                var resultsToRemove = results.Where(x => x.Severity == severity).ToArray();

                foreach (var result in resultsToRemove)
                    results.Remove(result);

                // Drops the key when no results remain, so each stored list always holds at least
                // one result.
                if(results.Count > 0)
                    validationResults[objId] = results;
                else
                    validationResults.Remove(objId);
            }
        }

        /// <summary>
        /// Determines whether the model is valid.
        /// </summary>
        public bool IsModelValid()
        {
            // Both conditions are needed: an Invalid or Pending state blocks the model even with
            // no error results, and an error result blocks it even when every state is Valid. A
            // model with no tracked objects and no errors counts as valid.
            return ObjectValidationState.All(x=>x.Value == ValidationState.Valid) && Errors.Count == 0;
        }


        /// <summary>
        /// Checks whether the model is valid and throws an exception if this is not the case.
        /// </summary>
        /// <exception cref="ModelExchangerException">If the model is not valid.</exception>
        public void EnforceModelValidity()
        {
            // The inner exception carries every result, warnings and infos included, not only the
            // errors.
            if (!IsModelValid())
                throw new ModelExchangerException("The model contains validation errors which must be resolved before you can continue. See the inner exception for more details.",new ValidationException(GetValidationMessages(), ValidationResults.ToArray()));
        }

        internal void AddValidationResult(Guid objectId, ValidationResult validationResult)
        {
            // The object Id itself is not checked, so results can be stored for an Id that has no
            // validation state.
            Guard.IsNotNull(validationResult, nameof(validationResult));

            // The first result for an Id creates its list. Later results are appended, so
            // duplicates are kept.
            if (!validationResults.ContainsKey(objectId))
                validationResults.Add(objectId, new List<ValidationResult> { validationResult });
            else
                validationResults[objectId].Add(validationResult);
        }

        #endregion

        #region Validation state

        /// <summary>
        /// Validation state per object Id. The setters below only update Ids that are already
        /// present, so an object has to be registered here before its state can change.
        /// </summary>
        internal IDictionary<Guid, ValidationState> ObjectValidationState { get; } = new Dictionary<Guid, ValidationState>();

        internal void SetObjectValidationStateAsPending(IAnalysisObject analysisObject)
        {
            // A null object throws. An object whose Id is not registered is ignored silently and
            // is not added.
            if (!CheckAnalysisObject(analysisObject))
                return;

            ObjectValidationState[analysisObject.Id] = ValidationState.Pending;
        }

        internal void SetObjectValidationStateAsValid(IAnalysisObject analysisObject)
        {
            if (!CheckAnalysisObject(analysisObject))
                return;

            ObjectValidationState[analysisObject.Id] = ValidationState.Valid;
        }

        internal void SetObjectValidationStateAsInvalid(IAnalysisObject analysisObject)
        {
            if (!CheckAnalysisObject(analysisObject))
                return;

            ObjectValidationState[analysisObject.Id] = ValidationState.Invalid;
        }

        internal void SetObjectValidationState(IAnalysisObject analysisObject, ValidationState validationState)
        {
            if (!CheckAnalysisObject(analysisObject))
                return;

            ObjectValidationState[analysisObject.Id] = validationState;
        }

        /// <summary>
        /// Returns true only when the Id is already tracked. Throws on null rather than returning
        /// false.
        /// </summary>
        private bool CheckAnalysisObject(IAnalysisObject analysisObject)
        {
            Guard.IsNotNull(analysisObject, nameof(analysisObject));

            return ObjectValidationState.ContainsKey(analysisObject.Id);
        }

        #endregion
    }
}
