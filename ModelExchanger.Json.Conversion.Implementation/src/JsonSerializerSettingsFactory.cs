/*
 * Assembles serializer settings for export and for import from injected converters and contract
 * resolvers, each stored under its exact runtime type. Every call builds new settings with a fresh
 * StringEnumConverter and UnitsNet converter; the other entries are looked up in the dictionaries.
 * Settings-level converters are tried in list order, and the first whose CanConvert accepts a type
 * handles it, so the position of each Add matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.Json.Conversion.Implementation.ContractResolvers;
using ModelExchanger.Json.Conversion.Implementation.Converters;
using ModelExchanger.Json.Conversion.Implementation.Converters.Results;
using ModelExchanger.Json.Conversion.Implementation.Converters.UnitsNet;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace ModelExchanger.Json.Conversion.Implementation
{
    public sealed class JsonSerializerSettingsFactory : IJsonSerializerSettingsFactory
    {
        private readonly Dictionary<Type, JsonConverter> converters;
        private readonly Dictionary<Type, DefaultContractResolver> resolvers;

        public JsonSerializerSettingsFactory(IEnumerable<IJsonConverter> jsonConverters,
            IEnumerable<ContractResolvers.IContractResolver> contractResolvers)
        {
            jsonConverters.IsNotNull(nameof(jsonConverters));
            contractResolvers.IsNotNull(nameof(contractResolvers));

            // ToDictionary throws ArgumentException if two injected converters share a runtime
            // type. Each value is cast with as, which gives null for one that is not a
            // JsonConverter.
            converters = jsonConverters.ToDictionary(x => x.GetType(), x => x as JsonConverter);
            resolvers = contractResolvers.ToDictionary(x => x.GetType(), x => x as DefaultContractResolver);
        }

        public JsonSerializerSettings GetExportSettings()
        {
            var settings = new JsonSerializerSettings();

            // The dictionary indexer throws KeyNotFoundException when a required resolver or
            // converter type was not injected, so both methods need all of these types registered.
            settings.ContractResolver = resolvers[typeof(ModelExchangerExportContractResolver)];
            settings.Converters.Add(new StringEnumConverter());
            settings.Converters.Add(new UnitsNetIQuantityJsonConverter());
            settings.Converters.Add(converters[typeof(FlexibleEnumConverter)]);
            settings.Converters.Add(converters[typeof(ObjectAsCollectionConverter)]);
            // Here the writing converter follows ObjectAsCollectionConverter, so among these
            // converters a type accepted by both goes to ObjectAsCollectionConverter; on import
            // the order is reversed.
            settings.Converters.Add(converters[typeof(AnalysisObjectToJsonConverter)]);
            settings.Converters.Add(converters[typeof(SurfaceActionFreeLoadConverter)]);
            settings.Converters.Add(converters[typeof(Result0DCollectionConverter)]);
            settings.Converters.Add(converters[typeof(Result1DCollectionConverter)]);
            settings.Converters.Add(converters[typeof(Magnitude1DConverter)]);
            // Utc converts local DateTime values to UTC when writing; the import settings apply
            // the same rule when reading.
            settings.DateTimeZoneHandling = DateTimeZoneHandling.Utc;

            return settings;
        }

        public JsonSerializerSettings GetImportSettings()
        {
            var settings = new JsonSerializerSettings();

            // The import contract resolver is a separate injected instance, keyed by its own type.
            settings.ContractResolver = resolvers[typeof(ModelExchangerImportContractResolver)];
            settings.Converters.Add(new StringEnumConverter());
            settings.Converters.Add(new UnitsNetIQuantityJsonConverter());
            settings.Converters.Add(converters[typeof(FlexibleEnumConverter)]);
            // Read-only counterpart of the exporter's converter; injected converters are shared
            // instances across all settings built here. It comes first so that a reference to a
            // collection-like analysis object resolves to the object already read.
            settings.Converters.Add(converters[typeof(AnalysisObjectFromJsonConverter)]);
            settings.Converters.Add(converters[typeof(ObjectAsCollectionConverter)]);
            settings.Converters.Add(converters[typeof(SurfaceActionFreeLoadConverter)]);
            settings.Converters.Add(converters[typeof(Result0DCollectionConverter)]);
            settings.Converters.Add(converters[typeof(Result1DCollectionConverter)]);
            settings.Converters.Add(converters[typeof(Magnitude1DConverter)]);
            settings.DateTimeZoneHandling = DateTimeZoneHandling.Utc;
            return settings;
        }
    }
}
