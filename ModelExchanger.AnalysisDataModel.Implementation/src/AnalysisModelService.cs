/*
 * Adds, updates, removes and validates objects in an analysis model, storing validation results on
 * the model itself. Add and Update first attach a structural object to the target model, then run
 * the validator in the matching mode; only Error severity blocks an add or marks an object
 * invalid. Removal is allowed only when the not-referenced validator agrees, and throws otherwise.
 * ValidateModel resets every tracked state to Unknown before a whole-model validation, then sets
 * each returned object's state from its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.Exceptions;
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Implementation.Repositories;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies;

namespace ModelExchanger.AnalysisDataModel.Implementation
{
	public sealed class AnalysisModelService : IAnalysisModelService
	{
		private readonly IAnalysisModelValidator modelValidator;

		private readonly IObjectNotReferencedValidator objectNotReferencedValidator;

		private readonly IAnalysisModelRepository modelRepository;

		public AnalysisModelService(
			IAnalysisModelValidator modelValidator,
			IAnalysisModelRepository modelRepository,
			IObjectNotReferencedValidator objectNotReferencedValidator
		)
		{
			this.modelValidator = modelValidator.IsNotNull(nameof(modelValidator));
			this.objectNotReferencedValidator = objectNotReferencedValidator.IsNotNull(nameof(objectNotReferencedValidator));
			this.modelRepository = modelRepository.IsNotNull(nameof(modelRepository));
		}

		public bool AddItemToModel(AnalysisModel model, IAnalysisObject analysisObject, IObjectIdentifier identifier = null)
		{
			model.IsNotNull(nameof(model));
			analysisObject.IsNotNull(nameof(analysisObject));

			// The model is set before validation, so the object stays tied to this model even when
			// the add is then rejected.
			if (analysisObject is StructuralAnalysisObjectBase structuralAnalysisObject)
			{
				structuralAnalysisObject.Model = model;
			}

			var validationResult = modelValidator.Validate(ValidationMode.Add, analysisObject, identifier);
			// Null means no findings. A non-null result is recorded even for warnings, and a
			// rejected object keeps its recorded result on the model although it never reaches the
			// repository.
			if (validationResult != null)
			{
				model.AddValidationResult(analysisObject.Id, validationResult);
				if (validationResult.Severity == ValidationMessageSeverity.Error)
				{
					return false;
				}
			}

			modelRepository.Add( model, analysisObject, ValidationState.Valid);

			return true;

		}

		public IDictionary<Guid, bool> AddItemsToModel(AnalysisModel model, IReadOnlyCollection<IAnalysisObject> analysisObjects, IObjectIdentifier identifier = null)
		{
			model.IsNotNull(nameof(model));
			analysisObjects.IsNotNull(nameof(analysisObjects));

			var result = new Dictionary<Guid, bool>();

			foreach (var analysisObject in analysisObjects)
			{
				// Dictionary.Add throws on a duplicate id in the input, after earlier objects have
				// already been added to the model.
				result.Add(analysisObject.Id, AddItemToModel(model, analysisObject, identifier));
			}

			return result;
		}

		public bool Update(AnalysisModel model, IAnalysisObject analysisObject, IObjectIdentifier identifier = null)
		{
			model.IsNotNull(nameof(model));
			analysisObject.IsNotNull(nameof(analysisObject));

			if (analysisObject is StructuralAnalysisObjectBase structuralAnalysisObject)
			{
				structuralAnalysisObject.Model = model;
			}

			// Earlier results are cleared first, so only this validation's findings remain.
			model.ClearValidationResultsFor(analysisObject.Id);

			var validationResult = modelValidator.Validate(ValidationMode.Update, analysisObject, identifier);
			if (validationResult != null)
			{
				model.AddValidationResult(analysisObject.Id, validationResult);
				if (validationResult.Severity == ValidationMessageSeverity.Error)
				{
					// Update never touches the repository; an Error only marks the object Invalid
					// and leaves it in place.
					model.SetObjectValidationStateAsInvalid(analysisObject);

					return false;
				}
			}

			model.SetObjectValidationStateAsValid(analysisObject);

			return true;
		}

		public bool AddOrUpdate(AnalysisModel model, IAnalysisObject analysisObject, IObjectIdentifier identifier = null)
		{
			model.IsNotNull(nameof(model));
			analysisObject.IsNotNull(nameof(analysisObject));

			// Whether to update or add is decided only by the id's presence in DictionaryById.
			return model.DictionaryById.ContainsKey(analysisObject.Id)
				? Update(model, analysisObject, identifier)
				: AddItemToModel(model, analysisObject, identifier);
		}

		public void RemoveItemFromModel(AnalysisModel model, IAnalysisObject item)
		{
			model.IsNotNull(nameof(model));
			item.IsNotNull(nameof(item));

			// The validator's boolean alone decides; on false nothing is deleted and an exception
			// is thrown.
			if (objectNotReferencedValidator.ValidateAndUpdateReferenceToRemovedItem(model, item))
			{
				modelRepository.Delete(model, item);
			}
			else
			{
				throw new ModelExchangerException("Can not remove the object from the model because other objects are referencing it.");
			}
		}

		public bool ValidateModel(AnalysisModel model)
		{
			model.IsNotNull(nameof(model));

			model.ClearValidationResults();

			// Keys are copied to an array before the loop writes into the same map. Resetting to
			// Unknown means objects missing from the validator's result do not keep a stale state.
			var ids = model.ObjectValidationState.Keys.ToArray();
			foreach (var id in ids)
			{
				model.ObjectValidationState[id] = ValidationState.Unknown;
			}

			var result = modelValidator.Validate(model);

			var allValid = true;

			foreach (var keyValuePair in result)
			{
				// A null value means no findings and falls through to be marked valid; warnings
				// are recorded and also end up valid.
				if (keyValuePair.Value != null)
				{
					model.AddValidationResult(keyValuePair.Key.Id, keyValuePair.Value);
					if (keyValuePair.Value.Severity == ValidationMessageSeverity.Error)
					{
						model.SetObjectValidationStateAsInvalid(keyValuePair.Key);
						allValid = false;
						continue;
					}
				}

				// This runs for every entry without an error; entries with an error stay invalid. The
				// return value still reports failure through the flag set above.
				model.SetObjectValidationStateAsValid(keyValuePair.Key);
			}

			// True when no entry had Error severity, including when the result is empty.
			return allValid;
		}
	}
}
