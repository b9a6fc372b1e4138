/*
 * Stores the result analysis objects of a results model in two places: a set per exact runtime
 * type in ObjectDictionary and a lookup by Id in DictionaryById. Add and Delete keep both in step.
 * Type queries read the per-type sets, GetById reads the id lookup, and Update always throws
 * NotSupportedException.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using GarveNor.CodeContracts;
    using GarveNor.Exceptions;

    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Interfaces;
    using ModelExchanger.AnalysisDataModel.Models;

    public sealed class ResultsAnalysisModelRepository :
        IResultsAnalysisModelRepository
    {
        /// <inheritdoc cref="IAnalysisModelQuery"/>
        public IReadOnlyList<TObject> OfType<TObject>(ResultsAnalysisModel model)
            where TObject : IResultAnalysisObject
        {
            // Only the set stored under exactly TObject is read, so objects whose runtime type
            // derives from TObject are not returned.
            return this.OfType(model, typeof(TObject)).OfType<TObject>().ToArray();
        }

        /// <inheritdoc cref="IAnalysisModelQuery"/>
        public IReadOnlyList<IResultAnalysisObject> OfType(ResultsAnalysisModel model, Type type)
        {
            Guard.IsNotNull(model, nameof(model));
            Guard.IsAssignableTo<IResultAnalysisObject>(type, nameof(type));

            return GetListFor(model, type).ToArray();
        }

        /// <inheritdoc cref="IResultsAnalysisModelRepository"/>
        public void Add(ResultsAnalysisModel model, IResultAnalysisObject item, ValidationState result)
        {
            Guard.IsNotNull(model, nameof(model));
            Guard.IsNotNull(item, nameof(item));

            // Membership follows the set's equality, so adding an equal item again throws, while
            // an item the set sees as different but with the same Id is added and replaces the
            // earlier DictionaryById entry.
            var itemHashSet = GetListFor(model, item.GetType());

            if (itemHashSet.Contains(item))
            {
                throw new ModelExchangerException(
                    $"Cannot add item because item with type '{item.GetType()}' and same reference was already added to this StructuralAnalysisModel.");
            }

            itemHashSet.Add(item);
            model.DictionaryById[item.Id] = item;
        }

        /// <inheritdoc cref="IResultsAnalysisModelRepository"/>
        public void Delete(ResultsAnalysisModel model, IResultAnalysisObject item)
        {
            Guard.IsNotNull(model, nameof(model));
            Guard.IsNotNull(item, nameof(item));
            var itemHashSet = GetListFor(model, item.GetType());

            // Deletion needs an item the set considers equal; the id entry is then removed by this
            // item's Id.
            if (!itemHashSet.Contains(item))
            {
                throw new ModelExchangerException(
                    $"Cannot delete item because this item it does not exist in this StructuralAnalysisModel.");
            }

            itemHashSet.Remove(item);
            model.DictionaryById.Remove(item.Id);
        }

        /// <inheritdoc cref="IResultsAnalysisModelRepository"/>
        public Guid Update(
            ResultsAnalysisModel model,
            IResultAnalysisObject resultAnalysisObject,
            ValidationState validationState)
        {
            throw new NotSupportedException(
                $"Cannot update results analysis object in a model.");
        }

        /// <inheritdoc cref="ResultsAnalysisModelRepository"/>
        public IResultAnalysisObject GetById(ResultsAnalysisModel model, Guid id)
        {
            Guard.IsNotNull(model, nameof(model));
            // An empty Guid is rejected by the guard; an id not in the model gives null.
            Guard.IsNotEmpty(id, nameof(id));

            return model.DictionaryById.TryGetValue(id, out var s)
                ? s
                : null;
        }

        /// <summary>
        /// Creates and stores an empty set the first time a type is asked for, so even queries add
        /// keys to ObjectDictionary; sets are keyed by exact type, not by base type or interface.
        /// </summary>
        private static HashSet<IResultAnalysisObject> GetListFor(ResultsAnalysisModel model, Type getType)
        {
            if (!model.ObjectDictionary.ContainsKey(getType))
            {
                model.ObjectDictionary[getType] = new HashSet<IResultAnalysisObject>();
            }

            return model.ObjectDictionary[getType];
        }
    }
}
