/*
 * Finds by reflection how structural analysis types and objects point at one another.
 * GetDependenciesFor works on types: it walks public property types and IEnumerable<T> item types,
 * recording analysis object types and descending into other classes and interfaces.
 * GetReferenceInfoListFor works on a live object and collects a ReferenceInfo for each structural
 * analysis object it holds. Those objects may sit in a single property or in an enumerable, and
 * other nested objects are searched in turn. UnitsNet quantity types count as plain values in both
 * walks and are never descended into.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using GarveNor.CodeContracts;
    using ModelExchanger.AnalysisDataModel.Interfaces;

    using UnitsNet;

    public sealed class ReferenceDependencyFinder : IReferenceDependencyFinder
    {
        public IReadOnlyList<Type> GetDependenciesFor(Type type)
        {
            Guard.IsNotNull(type, nameof(type));
            var dependencyList = new List<Type>();
 
            foreach (var propertyType in type.GetProperties().Select(property => property.PropertyType))
            {
                this.AddDependency(propertyType, dependencyList);
            }

            // A type that holds its items rather than exposing them (a load combination and its
            // load case factors) depends on what its items link to.
            foreach (var itemType in type.GetInterfaces().Where(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IEnumerable<>)).Select(x => x.GetGenericArguments()[0]))
            {
                this.AddDependency(itemType, dependencyList);
            }

            // Nested types add their dependencies through recursion, so one type can be found many
            // times; Distinct keeps each once.
            return dependencyList.Distinct().ToArray();
        }
        private void AddDependency(Type propertyType, List<Type> dependencyList)
        {
            // Analysis object types end the descent: they are recorded unless they implement the
            // obsolete results interface, and in neither case are their own properties examined.
            if (typeof(IAnalysisObject).IsAssignableFrom(propertyType))
            {
                if (!typeof(IResultsAnalysisObjectObsolete).IsAssignableFrom(propertyType))
                {
                    dependencyList.Add(propertyType);
                }

                return;
            }
            
            // Value types such as numbers and enums are skipped; other classes and interfaces are
            // searched recursively for analysis object types they expose.
            if (propertyType.IsClass || propertyType.IsInterface)
            {
                if (!this.IsUnitsNetUnit(propertyType))
                {
                    var dependencies = this.GetDependenciesFor(propertyType);
                    dependencyList.AddRange(dependencies);
                }
            }
        }

        public IReadOnlyList<ReferenceInfo> GetReferenceInfoListFor(IStructuralAnalysisObject structuralAnalysisObject)
        {
            Guard.IsNotNull(structuralAnalysisObject, nameof(structuralAnalysisObject));

            return this.GetReferenceInfoListFor(structuralAnalysisObject, structuralAnalysisObject.GetType());
        }

        private IReadOnlyList<ReferenceInfo> GetReferenceInfoListFor(object obj, Type type)
        {
            Guard.IsNotNull(type, nameof(type));

            // A null value has nothing to reference and a quantity holds only measured values, so
            // both give an empty list.
            if (obj == null || this.IsUnitsNetUnit(type))
            {
                return Array.Empty<ReferenceInfo>();
            }

            var referenceInfos = new List<ReferenceInfo>();
            this.LoopThroughProperties(obj, type, referenceInfos);

            return referenceInfos;
        }

        private void LoopThroughProperties(object obj, Type type, List<ReferenceInfo> dependencyList)
        {
            foreach (var propertyInfo in type.GetProperties())
            {
                // Strings implement IEnumerable, so they are sent to the single-value path instead
                // of being walked character by character.
                var isStringType = propertyInfo.PropertyType == typeof(string);
                var isEnumerableType = typeof(IEnumerable).IsAssignableFrom(propertyInfo.PropertyType);
                if (!isStringType && isEnumerableType)
                {
                    this.ProcessEnumerableProperty(obj, propertyInfo, dependencyList);
                }
                else
                {
                    this.ProcessNonEnumerableProperty(obj, propertyInfo, dependencyList);
                }
            }
        }

        private void ProcessNonEnumerableProperty(object obj, PropertyInfo propertyInfo, List<ReferenceInfo> dependencyList)
        {
            // Properties with index parameters are skipped because GetValue would need an index;
            // only class or interface typed values other than quantities are read.
            var isConstructor = propertyInfo.GetIndexParameters().Any();
            if (!isConstructor && (propertyInfo.PropertyType.IsClass || propertyInfo.PropertyType.IsInterface) && !this.IsUnitsNetUnit(propertyInfo.PropertyType))
            {
                var value = propertyInfo.GetValue(obj);
                VerifyReference(propertyInfo, obj, value, dependencyList);
            }
        }

        private void ProcessEnumerableProperty(object obj, PropertyInfo propertyInfo, List<ReferenceInfo> dependencyList)
        {
            var value = propertyInfo.GetValue(obj, null);
            // A null collection contributes nothing.
            if (value != null)
            {
                this.LoopThroughItems(obj, propertyInfo, dependencyList, value);
            }
        }

        private void LoopThroughItems(
            object obj,
            PropertyInfo propertyInfo,
            List<ReferenceInfo> dependencyList,
            object value)
        {
            // The index is the item's position in the enumeration and is stored with each
            // structural object found; it advances for every item, structural or not.
            var index = 0;
            foreach (var item in (IEnumerable)value)
            {
                if (item is IStructuralAnalysisObject structuralAnalysisObject)
                {
                    dependencyList.Add(
                        new ReferenceInfo(structuralAnalysisObject, propertyInfo, obj, null, index));
                }
                else
                {
                    // Non-structural items are searched by their runtime type, so references
                    // inside them are still found; those results name the item as parent and carry
                    // no index unless they come from the item's own collections.
                    var references = this.GetReferenceInfoListFor(item, item.GetType());
                    dependencyList.AddRange(references);
                }

                index++;
            }
        }

        private void VerifyReference(PropertyInfo propertyInfo, object parent, object value, List<ReferenceInfo> dependencyList)
        {
            // A property declared as a structural analysis object is recorded even when its value
            // is null, with that null as the field value, and is not searched further.
            if (typeof(IStructuralAnalysisObject).IsAssignableFrom(propertyInfo.PropertyType))
            {
                var structuralAnalysisObject = (IStructuralAnalysisObject)value;

                dependencyList.Add(new ReferenceInfo(structuralAnalysisObject, propertyInfo, parent));
                return;
            }

            if (propertyInfo.PropertyType.IsClass || propertyInfo.PropertyType.IsInterface)
            {
                if(this.IsUnitsNetUnit(propertyInfo.PropertyType))
                {
                    return;
                }

                // Other class or interface values are searched by the declared property type
                // rather than their runtime type.
                var references = this.GetReferenceInfoListFor(value, propertyInfo.PropertyType);
                dependencyList.AddRange(references);
            }
        }

        private bool IsUnitsNetUnit(Type type)
        {
            return typeof(IQuantity).IsAssignableFrom(type);
        }
    }

    /// <summary>
    /// Describes one place where a structural analysis object is referenced: the property, the
    /// object that owns it, the object currently held and, for collection items, the item's
    /// position.
    /// </summary>
    public sealed class ReferenceInfo
    {
        public ReferenceInfo(
            IStructuralAnalysisObject fieldValue,
            PropertyInfo propertyInfo,
            object parent,
            Type typeOfFieldValue = null,
            int? index = null)
        {
            this.PropertyInfo = Guard.IsNotNull(propertyInfo, nameof(propertyInfo));
            this.Parent = parent;
            this.Index = index;
            this.FieldName = propertyInfo.Name;
            this.FieldValue = fieldValue;
            // The finder never passes an explicit type, so for collection items Type is the
            // collection property's type, such as IReadOnlyList<T>, which suits the setter that
            // needs an enumerable of analysis objects.
            this.Type = typeOfFieldValue ?? propertyInfo.PropertyType;
        }

        public PropertyInfo PropertyInfo { get; }

        /// <summary>
        /// Null for a single-valued property; the zero-based position in the enumeration for a
        /// collection item.
        /// </summary>
        public int? Index { get; }

        public Type Type { get; }

        public string FieldName { get; }

        public IStructuralAnalysisObject FieldValue { get; }

        /// <summary>
        /// The object whose property holds the reference, which may be nested deep inside the
        /// structural object that was searched.
        /// </summary>
        public object Parent { get; }
    }
}
