/*
 * Tells Json.NET how to write the analysis model. Property names are camel-cased, and each
 * property gets a converter picked from its declared type, so analysis objects, coordinates and
 * coordinate collections go through the injected converters while everything else keeps default
 * serialization. Types that are both analysis objects and enumerable are written as objects with
 * their own properties instead of as arrays. The resolver only assigns converters; the converters
 * do the writing.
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
    public class ModelExchangerExportContractResolver : DefaultContractResolver, IContractResolver
    {
        private readonly CoordinateConverter coordinateConverter;
        private readonly CoordinateCollectionConverter coordinateCollectionConverter;
        private readonly ReferenceObjectToJsonConverter referenceObjectConverter;

        public ModelExchangerExportContractResolver([NotNull] IReferenceObjectToJsonConverter referenceObjectConverter, [NotNull] ICoordinateConverter coordinateConverter, [NotNull] ICoordinateCollectionConverter coordinateCollectionConverter)
        {
            this.referenceObjectConverter = Guard.IsNotNull(referenceObjectConverter, nameof(referenceObjectConverter)) as ReferenceObjectToJsonConverter;
            this.coordinateConverter = Guard.IsNotNull(coordinateConverter, nameof(coordinateConverter)) as CoordinateConverter;
            this.coordinateCollectionConverter = Guard.IsNotNull(coordinateCollectionConverter, nameof(coordinateCollectionConverter)) as CoordinateCollectionConverter;
            // Applies to every contract this resolver creates, so a property Name is written as
            // "name".
            NamingStrategy = new CamelCaseNamingStrategy();
        }

        /// <summary>
        /// The checks run in order and the first match wins, so a type that is both an analysis
        /// object and a coordinate gets the reference converter. A property typed
        /// List&lt;Point&gt;, with Point implementing ICoordinate, matches the third branch,
        /// because List&lt;&gt; implements IEnumerable`1 and its first type argument is a
        /// coordinate. Properties that match no branch keep what the base resolver set.
        /// </summary>
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            if (typeof(IAnalysisObject).IsAssignableFrom(property.PropertyType))
            {
                property.Converter = referenceObjectConverter;
            }
            else if (typeof(ICoordinate).IsAssignableFrom(property.PropertyType))
            {
                property.Converter = coordinateConverter;
            }
            else if (property.PropertyType.IsGenericType &&
                     typeof(ICoordinate).IsAssignableFrom(property.PropertyType.GenericTypeArguments[0]) &&
                     property.PropertyType.GetGenericTypeDefinition().GetInterface("IEnumerable`1") != null)
            {
                property.Converter = coordinateCollectionConverter;
            }

            return property;
        }

        /// <summary>
        /// Json.NET would give an enumerable type an array contract; forcing an object contract for
        /// enumerable analysis objects keeps their properties in the output.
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
