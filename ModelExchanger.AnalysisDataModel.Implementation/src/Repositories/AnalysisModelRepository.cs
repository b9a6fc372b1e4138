/*
 * Routes generic analysis-model operations to one of three stores by the object's interface type:
 * structural objects go to the structural repository, result objects go to the results repository,
 * and information objects go to the two single-value slots on the model itself. Add and Delete
 * keep the model's id dictionary, its per-id validation state and its validation results in step
 * with the store they route to. GetById reads only from that dictionary. Two parallel helpers do
 * the dispatch, one for actions and one for value-returning functions, and both test the
 * information interface first, then structural, then results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Implementation.Repositories
{
    public sealed class AnalysisModelRepository : IAnalysisModelRepository
    {
        /// <summary>
        /// Receives the StructuralAnalysisModel part of each model, while the results repository
        /// below receives the ResultsAnalysisModel part.
        /// </summary>
        private readonly IStructuralAnalysisModelRepository structuralAnalysisModelRepository;
        private readonly IResultsAnalysisModelRepository resultsAnalysisModelRepository;

        public AnalysisModelRepository([NotNull] IStructuralAnalysisModelRepository structuralAnalysisModelRepository,
                                       [NotNull] IResultsAnalysisModelRepository resultsAnalysisModelRepository)
        {
            this.structuralAnalysisModelRepository = (structuralAnalysisModelRepository);
            this.resultsAnalysisModelRepository = (resultsAnalysisModelRepository);
        }

        public IReadOnlyList<TObject> OfType<TObject>([NotNull] AnalysisModel model) where TObject : IAnalysisObject
        {
            // The non-generic overload can return objects other than TObject and null entries,
            // because the information branch returns both slots. LINQ OfType keeps only the
            // non-null TObject instances. For example, asking for ProjectInformation when both
            // slots are set yields one item, and yields none when that slot is null.
            return this.OfType(model, typeof(TObject)).OfType<TObject>().ToArray();
        }

        public IReadOnlyList<IAnalysisObject> OfType([NotNull] AnalysisModel model, [NotNull] Type analysisObjectType)
        {
            Guard.IsNotNull(model, nameof(model));
            Guard.IsNotNull(analysisObjectType, nameof(analysisObjectType));
            Guard.IsAssignableTo<IAnalysisObject>(analysisObjectType, nameof(analysisObjectType));

            // For any information type, the whole two-slot list comes back, whichever information
            // type was asked for.
            return this.ExecuteFuncDependingOnBaseType(
                analysisObjectType,
                () => this.structuralAnalysisModelRepository.OfType(model.StructuralAnalysisModel, analysisObjectType),
                () => this.resultsAnalysisModelRepository.OfType(model.ResultsAnalysisModel, analysisObjectType),
                () => this.GetIAnalysisInformationObjects(model));
        }

        public void Add([NotNull] AnalysisModel model, [NotNull] IAnalysisObject item, ValidationState validationState)
        {
            Guard.IsNotNull(model, nameof(model));
            Guard.IsNotNull(item, nameof(item));
			Guard.IsDefined(validationState, nameof(validationState));

            // The id-keyed bookkeeping is written first and the routed store is updated
            // afterwards. The branch is chosen from the runtime type of item, so each cast below
            // matches the interface that selected it.
            model.DictionaryById.Add(item.Id, item);
            model.ObjectValidationState.Add(item.Id, validationState);
            model.ClearValidationResultsFor(item.Id, default(ValidationMessageSeverity));

            this.ExecuteActionDependingOnBaseType(
                item.GetType(),
                () => this.structuralAnalysisModelRepository.Add(model.StructuralAnalysisModel, (IStructuralAnalysisObject)item, validationState),
                () => this.resultsAnalysisModelRepository.Add(model.ResultsAnalysisModel, (IResultAnalysisObject)item, validationState),
                () => this.AddIAnalysisInformationObject(model, (IAnalysisInformationObject)item));
        }

        public void Delete([NotNull] AnalysisModel model, [NotNull] IAnalysisObject item)
        {
            Guard.IsNotNull(model, nameof(model));
            Guard.IsNotNull(item, nameof(item));

            // Here the order is reversed: the routed store is updated before the id-keyed entries
            // are removed.
            this.ExecuteActionDependingOnBaseType(
                item.GetType(),
                () => this.structuralAnalysisModelRepository.Delete(model.StructuralAnalysisModel, (IStructuralAnalysisObject)item),
                () => this.resultsAnalysisModelRepository.Delete(model.ResultsAnalysisModel, (IResultAnalysisObject)item),
                () => this.DeleteIAnalysisInformationObject(model, (IAnalysisInformationObject)item));
            
            model.DictionaryById.Remove(item.Id);
            model.ObjectValidationState.Remove(item.Id);
            model.ClearValidationResultsFor(item.Id);
        }

        public IAnalysisObject GetById([NotNull] AnalysisModel model, Guid id)
        {
            Guard.IsNotNull(model, nameof(model));
            Guard.IsNotEmpty(id, nameof(id));

            // A missing id gives null rather than an exception.
            return model.DictionaryById.TryGetValue(id, out var analysisObject) ? analysisObject : null;
        }

        /// <summary>
        /// Because the information interface is tested first, a type that implements both
        /// IAnalysisInformationObject and IStructuralAnalysisObject is handled only as information.
        /// A type that implements none of the three throws NotSupportedException.
        /// </summary>
        private void ExecuteActionDependingOnBaseType(Type type, Action actionOnStructuralAnalysisObjects, Action actionOnResultsAnalysisObjects, Action actionOnInformationObjects)
        {
            if (typeof(IAnalysisInformationObject).IsAssignableFrom(type))
            {
                actionOnInformationObjects.Invoke();
            }
            else if (typeof(IStructuralAnalysisObject).IsAssignableFrom(type))
            {
                actionOnStructuralAnalysisObjects.Invoke();
            }
            else if (typeof(IResultAnalysisObject).IsAssignableFrom(type))
            {
                actionOnResultsAnalysisObjects.Invoke();
            }
            else
            {
                throw new NotSupportedException("Types not implementing IStructuralAnalysisObject or IResultAnalysisObject are not supported.");
            }
        }

        /// <summary>
        /// Uses the same order of checks as the action variant, so OfType and Add route a given
        /// type to the same store.
        /// </summary>
        private TReturnValue ExecuteFuncDependingOnBaseType<TReturnValue>(Type type,
                                                                          Func<TReturnValue> funcOnStructuralAnalysisObjects,
                                                                          Func<TReturnValue> funcOnResultsAnalysisObjects,
                                                                          Func<TReturnValue> funcOnInformationObjects)
        {
            if (typeof(IAnalysisInformationObject).IsAssignableFrom(type))
            {
                return funcOnInformationObjects.Invoke();
            }

            if (typeof(IStructuralAnalysisObject).IsAssignableFrom(type))
            {
                return funcOnStructuralAnalysisObjects.Invoke();
            }

            if (typeof(IResultAnalysisObject).IsAssignableFrom(type))
            {
                return funcOnResultsAnalysisObjects.Invoke();
            }
            throw new NotSupportedException("Types not implementing IStructuralAnalysisObject or IResultAnalysisObject are not supported.");
        }

        private void AddIAnalysisInformationObject(AnalysisModel model, IAnalysisInformationObject item)
        {
            // These are two independent checks rather than an else-if. Assignment overwrites
            // whatever the slot held, and an information object of neither type changes nothing.
            if (item is ProjectInformation prInfoNew)
            {
                model.ProjectInformation = prInfoNew;
            }
            if (item is ModelInformation modelInfoNew)
            {
                model.ModelInformation = modelInfoNew;
            }
        }

        private void DeleteIAnalysisInformationObject(AnalysisModel model, IAnalysisInformationObject item)
        {
            // A slot is cleared only when it holds an object with the same Id, so deleting a
            // different ProjectInformation leaves the current one in place.
            if (item is ProjectInformation && model.ProjectInformation != null && model.ProjectInformation.Id == item.Id)
            {
                model.ProjectInformation = null;
            }
            if (item is ModelInformation && model.ModelInformation != null && model.ModelInformation.Id == item.Id)
            {
                model.ModelInformation = null;
            }
        }

        private IReadOnlyList<IAnalysisObject> GetIAnalysisInformationObjects(AnalysisModel model)
        {
            // The list always has two entries, project first and then model, and an entry is null
            // when its slot is unset.
            return new List<IAnalysisObject>
            {
                model.ProjectInformation,
                model.ModelInformation
            };
        }
    }
}
