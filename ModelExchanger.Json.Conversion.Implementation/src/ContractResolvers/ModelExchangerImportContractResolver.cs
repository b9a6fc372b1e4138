/*
 * Tells Json.NET how to read the analysis model. Names are matched camel-cased, properties whose
 * setter is not public still receive values, and collections declared with ICoordinate elements
 * are read through the injected coordinate collection converter. Enumerable analysis objects are
 * read from JSON objects, in the same way the export resolver writes them.
 */
using GarveNor.CodeContracts;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.Json.Conversion.Implementation.Converters;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;
using ModelExchanger.Shared.Models.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Reflection;

namespace ModelExchanger.Json.Conversion.Implementation.ContractResolvers
{
    public class ModelExchangerImportContractResolver : DefaultContractResolver, IContractResolver
    {
        private readonly CoordinateCollectionConverter coordinateCollectionConverter;

        public ModelExchangerImportContractResolver([NotNull] ICoordinateCollectionConverter coordinateCollectionConverter)
        {
            NamingStrategy = new CamelCaseNamingStrategy();
            this.coordinateCollectionConverter = Guard.IsNotNull(coordinateCollectionConverter, nameof(coordinateCollectionConverter)) as CoordinateCollectionConverter;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            // GetSetMethod(true) also returns non-public setters, so a property with a private
            // setter becomes writable during import, while a get-only property with no setter
            // stays read-only.
            if (!property.Writable)
            {
                var propertyInfo = member as PropertyInfo;
                if (propertyInfo != null)
                {
                    var hasPrivateSetter = propertyInfo.GetSetMethod(true) != null;
                    property.Writable = hasPrivateSetter;
                }
            }

            // Unlike the export resolver, the element type must be ICoordinate itself:
            // List<ICoordinate> matches, but List<Point> with Point implementing ICoordinate does
            // not.
            if (property.PropertyType.IsGenericType &&
                typeof(ICoordinate) == property.PropertyType.GenericTypeArguments[0] &&
                property.PropertyType.GetGenericTypeDefinition().GetInterface("IEnumerable`1") != null)
            {

                property.Converter = coordinateCollectionConverter;
            }

            return property;
        }

        /// <summary>
        /// Forces an object contract so the type's properties are read from a JSON object instead
        /// of Json.NET expecting a JSON array.
        /// </summary>
        protected override JsonContract CreateContract(Type objectType)
        {
            if (typeof(System.Collections.IEnumerable).IsAssignableFrom(objectType) &&
                typeof(IAnalysisObject).IsAssignableFrom(objectType))
            {
                return CreateObjectContract(objectType);
            }

            return base.CreateContract(objectType);
        }
    }
}
