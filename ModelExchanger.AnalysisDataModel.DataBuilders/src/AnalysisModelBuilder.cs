/*
 * Fills one AnalysisModel step by step for test data: Setup creates the builder with an empty
 * model, and each With call registers an object in that model. WithStructuralElement files a
 * structural object in four places, in order: a per-type name dictionary, the structural id
 * dictionary, the reference graph and the top-level lookup. WithResult does the same for result
 * objects but has no name key and no reference graph. Build hands back the model the builder has
 * been filling, so calls made after Build still change that returned model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using GarveNor;

using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.DataBuilders
{
    /// <summary>
    /// Provides a fluent way of creating test data
    /// </summary>
    public sealed class AnalysisModelBuilder
    {
        /// <summary>
        /// The one model that every With call adds to and that Build returns.
        /// </summary>
        private AnalysisModel result;

        /// <summary>
        /// Private, so instances are made only through Setup.
        /// </summary>
        private AnalysisModelBuilder()
        {
            result = new AnalysisModel();
        }

        public static AnalysisModelBuilder Setup()
        {
            return new AnalysisModelBuilder();
        }

        // ADD STRUCTURAL OBJECT
        private void AddObjectToMainLookup(IAnalysisObject value)
        {
            // Null is ignored, so the null-tolerant callers below can pass values straight
            // through.
            if (value == null)
                return;
            // Like the model service, the object gets its owning model; the validators read it.
            if (value is StructuralAnalysisObjectBase analysisObject)
                analysisObject.Model = result;
            // Every registered object also starts out marked Valid, under the same Id as its
            // lookup entry.
            result.DictionaryById.Add(value.Id, value);
            result.ObjectValidationState.Add(value.Id, Enums.ValidationState.Valid);
        }

        /// <summary>
        /// Null returns the builder unchanged. Steps run in order, so a duplicate name that throws
        /// at the per-type dictionary stops the call before the object reaches the id dictionaries
        /// or the reference graph.
        /// </summary>
        public AnalysisModelBuilder WithStructuralElement(IStructuralAnalysisObject value)
        {
            if (value == null)
                return this;

            var myModel = result.StructuralAnalysisModel;
            // Buckets are keyed by the runtime type, so two objects of different concrete types
            // may share a name, but two of the same type may not (Dictionary.Add throws).
            var currentType = value.GetType();

            // OBJECTDICTIONARY
            if (!myModel.ObjectDictionary.ContainsKey(currentType))
                myModel.ObjectDictionary.Add(currentType, new Dictionary<string, IStructuralAnalysisObject>());
            myModel.ObjectDictionary[currentType].Add(value.Name, value);

            // DICTIONARYBYID
            myModel.DictionaryById.Add(value.Id, value);

            // REFERENCESBYID
            SetReferencesOnStructuralModel(myModel, value);

            // ANALYSISOBJECT === IAnalysisObject
            AddObjectToMainLookup(value);

            return this;
        }

        /// <summary>
        /// Collects the Ids an object points at by reflecting over its public properties. A
        /// property counts if its type is an IAnalysisObject, or if it has an element type that is
        /// one. HasElementType is true for arrays, not for List&lt;T&gt;, so generic lists are not
        /// scanned.
        /// </summary>
        private IReadOnlyList<Guid> GetReferenceIds(IStructuralAnalysisObject instance)
        {
            var flattenedObjectIds = new List<Guid>();

            var analysisObjectPropertyInfo = instance.GetType().GetProperties().Where(
                prop => typeof(IAnalysisObject).IsAssignableFrom(prop.PropertyType)
                        || (typeof(IEnumerable).IsAssignableFrom(prop.PropertyType)
                            && typeof(string) != prop.PropertyType
                            && prop.PropertyType.HasElementType
                            && typeof(IAnalysisObject).IsAssignableFrom(prop.PropertyType.GetElementType())));

            foreach (var property in analysisObjectPropertyInfo)
            {
                if (typeof(IEnumerable).IsAssignableFrom(property.PropertyType))
                {
                    // Only elements that are IStructuralAnalysisObject are taken from collections.
                    // Other elements are skipped, while the single-valued branch accepts any
                    // IAnalysisObject.
                    foreach (object valuePart in (IEnumerable)property.GetValue(instance))
                    {
                        var analysisObject = valuePart as IStructuralAnalysisObject;
                        if (analysisObject == null)
                        {
                            continue;
                        }
                        if (analysisObject != null) flattenedObjectIds.Add(analysisObject.Id);
                    }
                }
                else
                {
                    // case: IAnalysisObject
                    var valuePart = property.GetValue(instance) as IAnalysisObject;
                    if (valuePart != null) flattenedObjectIds.Add(valuePart.Id);
                }
            }

            return flattenedObjectIds;
        }

        /// <summary>
        /// Keeps a two-way reference graph. Adding A whose property holds B gives ReferencesById[A]
        /// an entry (B, true) and ReferencesById[B] an entry (A, false). B's entry is created even
        /// if B has not been added yet, and B's own targets are merged into it later.
        /// </summary>
        private void SetReferencesOnStructuralModel(StructuralAnalysisModel model,
            IStructuralAnalysisObject instance)
        {
            var referenceIds = GetReferenceIds(instance);

            // The new object's entry lists what it points at (IsTarget true), joining any
            // back-links already recorded for its Id.
            if (model.ReferencesById.ContainsKey(instance.Id))
                model.ReferencesById[instance.Id].UnionWith(referenceIds.Select(x => new ReferenceMetadata(x, true)));
            else
                model.ReferencesById.Add(instance.Id,
                    new HashSet<ReferenceMetadata>(referenceIds.Select(x => new ReferenceMetadata(x, true))));

            foreach (Guid id in referenceIds)
            {
                if (model.ReferencesById.ContainsKey(id))
                {
                    // Skips adding a back-link that is already recorded, whatever equality
                    // ReferenceMetadata uses.
                    if (model.ReferencesById[id].Any(metaData => metaData.ObjectId == instance.Id && !metaData.IsTarget))
                        continue;
                    model.ReferencesById[id].Add(new ReferenceMetadata(instance.Id, false));
                }
                else
                {
                    model.ReferencesById.Add(id, new HashSet<ReferenceMetadata> { new ReferenceMetadata(instance.Id, false) });
                }
            }
        }

        /// <summary>
        /// Null returns the builder unchanged. The per-type bucket is a HashSet, so it holds the
        /// same object once, and no reference graph is kept for results.
        /// </summary>
        public AnalysisModelBuilder WithResult(IResultAnalysisObject value)
        {
            if (value == null)
                return this;

            var myModel = result.ResultsAnalysisModel;
            var currentType = value.GetType();

            // OBJECTDICTIONARY
            if (!myModel.ObjectDictionary.ContainsKey(currentType))
                myModel.ObjectDictionary.Add(currentType, new HashSet<IResultAnalysisObject>());
            myModel.ObjectDictionary[currentType].Add(value);

            // DICTIONARYBYID
            myModel.DictionaryById.Add(value.Id, value);

            // ANALYSISOBJECT === IAnalysisObject
            AddObjectToMainLookup(value);

            return this;
        }

        /// <summary>
        /// A null value clears ProjectInformation and adds nothing to the lookup.
        /// </summary>
        private AnalysisModelBuilder WithProject(ProjectInformation value)
        {
            result.ProjectInformation = value;
            AddObjectToMainLookup(value);
            return this;
        }

        /// <summary>
        /// A null value clears ModelInformation and adds nothing to the lookup.
        /// </summary>
        private AnalysisModelBuilder WithModel(ModelInformation value)
        {
            result.ModelInformation = value;
            AddObjectToMainLookup(value);
            return this;
        }

        public AnalysisModel Build()
        {
            return result;
        }
    }
}
