/*
 * Stores the structural analysis objects of a structural model in a dictionary per exact runtime
 * type, keyed by object name, and in a lookup by Id. Names are unique only within one type. Add
 * also records any subsoil the item carries in the model's subsoil set. Delete also clears the
 * reference records for the item's Id through the injected reference repository. Queries by type,
 * by type and name, or by id read these stores without changing the stored objects.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using GarveNor.CodeContracts;
    using GarveNor.Exceptions;

    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies;
    using ModelExchanger.AnalysisDataModel.Interfaces;
    using ModelExchanger.AnalysisDataModel.Models;

    public sealed class StructuralAnalysisModelRepository : IStructuralAnalysisModelRepository
    {
        private readonly IReferenceRepository referenceRepository;

        /// <summary>
        /// Creates an instance of <see cref="StructuralAnalysisModelRepository"/>.
        /// </summary>
        public StructuralAnalysisModelRepository(IReferenceRepository referenceRepository)
        {
            this.referenceRepository = referenceRepository;
        }

        /// <inheritdoc cref="IAnalysisModelQuery"/>
        public IReadOnlyList<TObject> OfType<TObject>(StructuralAnalysisModel model)
            where TObject : IStructuralAnalysisObject
        {
            Guard.IsNotNull(model, nameof(model));

            // Objects are stored under their runtime type, so asking for an interface gives an
            // empty list and a base class gives only objects whose runtime type is exactly that
            // class.
            var objectDictionary = this.GetDictionaryOfModel(model, typeof(TObject));
            return objectDictionary.Values.OfType<TObject>().ToArray();
        }

        /// <inheritdoc cref="IAnalysisModelQuery"/>
        public IReadOnlyList<IStructuralAnalysisObject> OfType(StructuralAnalysisModel model, Type analysisObjectType)
        {
            Guard.IsNotNull(model, nameof(model));
            Guard.IsNotNull(analysisObjectType, nameof(analysisObjectType));
            Guard.IsAssignableTo<IStructuralAnalysisObject>(analysisObjectType, nameof(analysisObjectType));

            var objectDictionary = this.GetDictionaryOfModel(model, analysisObjectType);
            return objectDictionary.Values.ToArray();
        }

        /// <inheritdoc cref="IStructuralAnalysisModelRepository"/>
        public void Add(StructuralAnalysisModel model, IStructuralAnalysisObject item, ValidationState validationState)
        {
            Guard.IsNotNull(model, nameof(model));
            Guard.IsNotNull(item, nameof(item));

            // The subsoil is added before the name check below, so it stays in the set even when
            // that check throws.
            AddOrUpdateSubsoil(model, item);

            var dictionary = this.GetDictionaryOfModel(model, item.GetType());

            // Names use the default ordinal, case-sensitive comparer, so "B1" and "b1" can both be
            // added under one type, while a second "B1" of the same type throws.
            if (dictionary.ContainsKey(item.Name))
            {
                throw new ModelExchangerException(
                    $"Item with type '{item.GetType()}' and name '{item.Name} already added to this StructuralAnalysisModel.");
            }

            dictionary[item.Name] = item;

            // The id entry is written without a check, so an item whose Id is already held under
            // another name or type replaces that entry.
            model.DictionaryById[item.Id] = item;
        }

        private static void AddOrUpdateSubsoil(StructuralAnalysisModel model, IStructuralAnalysisObject item)
        {
            // Items without a subsoil, or whose subsoil is null, leave the set unchanged.
            if (item is IHasSubsoil hasSubsoil && hasSubsoil.Subsoil != null)
            {
                model.SubSoilSet.Add(hasSubsoil.Subsoil);
            }
        }

        /// <inheritdoc cref="IStructuralAnalysisModelRepository"/>
        public void Delete(StructuralAnalysisModel model, IStructuralAnalysisObject item)
        {
            Guard.IsNotNull(model, nameof(model));
            Guard.IsNotNull(item, nameof(item));

            var dictionary = this.GetDictionaryOfModel(model, item.GetType());

            // Deletion goes by name within the item's type, so a different object with the same
            // type and name removes the stored one, and the passed item's Id is what leaves the id
            // lookup.
            if (!dictionary.ContainsKey(item.Name))
            {
                throw new ModelExchangerException(
                    $"Cannot delete item with type '{item.GetType()}' and name '{item.Name} because it does not exist in this StructuralAnalysisModel.");
            }

            dictionary.Remove(item.Name);
            model.DictionaryById.Remove(item.Id);
            // Reference records for the deleted Id are cleared after the object has left both
            // stores.
            this.referenceRepository.ClearReferences(model, item.Id);
        }

        /// <inheritdoc cref="StructuralAnalysisModelRepository"/>
        public IStructuralAnalysisObject GetById(StructuralAnalysisModel model, Guid id)
        {
            Guard.IsNotNull(model, nameof(model));
            // An empty Guid is rejected; an id not in the model gives null.
            Guard.IsNotEmpty(id, nameof(id));

            return model.DictionaryById.TryGetValue(id, out var s)
                ? s
                : null;
        }

        /// <inheritdoc cref="IStructuralAnalysisModelRepository"/>
        public TObject OfTypeAndName<TObject>(StructuralAnalysisModel model, string name)
            where TObject : IStructuralAnalysisObject
        {
            // A missing name comes back as null from the untyped overload and is returned as null
            // for a class or interface TObject.
            return  (TObject)this.OfTypeAndName(typeof(TObject), model, name);
        }

        /// <inheritdoc cref="IAnalysisModelWithNamingRepository{TAnalysisObject,TAnalysisModel}"/>
        public IStructuralAnalysisObject OfTypeAndName(Type objectType, StructuralAnalysisModel model, string name)
        {
            Guard.IsNotNull(model, nameof(model));
            // Blank or whitespace names are rejected before any lookup.
            Guard.IsNotNullOrWhiteSpace(name, nameof(name));
            Guard.IsNotNull(objectType, nameof(objectType));
            Guard.IsAssignableTo<IStructuralAnalysisObject>(objectType, nameof(objectType));
            
            var dictionary = this.GetDictionaryOfModel(model, objectType);
            
            return dictionary.TryGetValue(name, out var o)
                ? o
                : null;
        }

        /// <summary>
        /// Creates and stores an empty dictionary the first time a type is asked for, so lookups
        /// and queries also add keys to ObjectDictionary.
        /// </summary>
        private Dictionary<string, IStructuralAnalysisObject> GetDictionaryOfModel(StructuralAnalysisModel model, Type getType)
        {
            if (!model.ObjectDictionary.ContainsKey(getType))
            {
                model.ObjectDictionary[getType] = new Dictionary<string, IStructuralAnalysisObject>();
            }

            return model.ObjectDictionary[getType];
        }
    }
}
