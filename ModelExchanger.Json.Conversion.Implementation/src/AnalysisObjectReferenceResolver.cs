/*
 * Indexes analysis objects by their runtime type and Id so that references read from JSON can be
 * turned back into objects, found either by Id or by name. Objects must be added before they can
 * be looked up. A lookup by a base type or interface searches every stored bucket whose type is
 * assignable to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;

namespace ModelExchanger.Json.Conversion.Implementation
{
    public class AnalysisObjectReferenceResolver : IAnalysisObjectReferenceResolver
    {
        /// <summary>
        /// The outer key is the type passed to AddReferenceObject and the inner key is the object's
        /// Id.
        /// </summary>
        private readonly Dictionary<Type, Dictionary<Guid, IAnalysisObject>> admObjects;

        public AnalysisObjectReferenceResolver()
        {
            admObjects = new Dictionary<Type, Dictionary<Guid, IAnalysisObject>>();
        }

        public void AddReferenceObject(Type type, IAnalysisObject obj)
        {
            Guard.IsNotNull(type, nameof(type));
            Guard.IsAssignableTo<IAnalysisObject>(type, nameof(type));
            Guard.IsNotNull(obj, nameof(obj));
            Guard.IsNotEmpty(obj.Id, "Id");
            Guard.IsOfType(type, obj, nameof(obj));

            if (!admObjects.ContainsKey(type))
            {
                admObjects.Add(type, new Dictionary<Guid, IAnalysisObject>());
            }

            // Dictionary.Add throws on a repeated Id within one type, while the same Id under two
            // different type keys is accepted.
            admObjects[type].Add(obj.Id, obj);
        }

        public IAnalysisObject GetReferenceObjectById(Type type, Guid id)
        {
            Guard.IsNotNull(type, nameof(type));
            Guard.IsAssignableTo<IAnalysisObject>(type, nameof(type));
            Guard.IsNotEmpty(id, nameof(id));

            if (admObjects.ContainsKey(type) && admObjects[type].TryGetValue(id, out IAnalysisObject obj))
                return obj;

            // This is reached when the exact bucket is missing or lacks the Id, and the buckets
            // matched here include the exact one. SingleOrDefault throws if the Id occurs in two
            // matching buckets.
            var derivedTypes = admObjects.Keys.Where(type.IsAssignableFrom).ToArray();

            if (derivedTypes.Any())
            {
                var referencesInBase = admObjects.Where(x => derivedTypes.Contains(x.Key)).SelectMany(x => x.Value.Values).ToArray();
                var referenceObject = referencesInBase.SingleOrDefault(x => x.Id == id);

                return referenceObject;
            }

            return null;
        }

        public IAnalysisObject GetReferenceObjectByName(Type type, string name)
        {
            Guard.IsNotNull(type, nameof(type));
            Guard.IsAssignableTo<IAnalysisObject>(type, nameof(type));
            Guard.IsNotNullOrWhiteSpace(name, nameof(name));

            // Unlike the Id lookup, an existing exact bucket ends the search, so a name held only
            // in a derived bucket is not found. Two objects with the same name throw. Names
            // compare ordinally and case-sensitively.
            if (admObjects.ContainsKey(type))
            {
                return admObjects[type].Values.SingleOrDefault(x => x.Name == name);
            }

            var derivedTypes = admObjects.Keys.Where(type.IsAssignableFrom).ToArray();

            if (derivedTypes.Any())
            {
                var referencesInBase = admObjects.Where(x => derivedTypes.Contains(x.Key)).SelectMany(x => x.Value.Values).ToArray();
                var referenceObject = referencesInBase.SingleOrDefault(x => x.Name == name);

                return referenceObject;
            }

            return null;
        }
    }
}
