/*
 * Writes IAnalysisObject values as JSON objects whose first property carries type information from
 * the type resolver, wrapped in AnalysisObjectTypeInformation. Reading is switched off through
 * CanRead, and ReadJson throws.
 */
using GarveNor.CodeContracts;
using System;
using System.Linq;
using ModelExchanger.AnalysisDataModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;

namespace ModelExchanger.Json.Conversion.Implementation.Converters
{
    public sealed class AnalysisObjectToJsonConverter : JsonConverter<IAnalysisObject>, IJsonConverter
    {
        private readonly IAnalysisObjectTypeResolver typeResolver;

        public AnalysisObjectToJsonConverter(IAnalysisObjectTypeResolver typeResolver)
        {
            this.typeResolver = typeResolver.IsNotNull(nameof(typeResolver));
        }

        public override bool CanWrite
        {
            get
            {
                return true;
            }
        }

        public override bool CanRead
        {
            get
            {
                return false;
            }
        }

        // necessary for all subtypes of IAnalysisObject to have a first attribute denoting the type
        public override void WriteJson(JsonWriter writer, IAnalysisObject value, JsonSerializer serializer)
        {            
            // The local copy lacks this converter. Without it, JObject.FromObject(value) would
            // pick this converter again for the same value and recurse without end.
            var localSerializer = serializer.CreateLocalSerializer(this);
            
            var typeInformation = typeResolver.GetTypeInformationForJObject(value.GetType());
            var analysisTypeInformation = new AnalysisObjectTypeInformation(typeInformation);
            var analysisObjectTypeInformationJObject = JObject.FromObject(analysisTypeInformation, localSerializer);
            // The object body is built with the same local serializer, so the other converters and
            // the contract resolver still apply to it.
            var objectJObject = JObject.FromObject(value, localSerializer);
            
            // Only the first property of the serialized type information is moved to the front of
            // the body; any further properties it has are not written.
            objectJObject.AddFirst(analysisObjectTypeInformationJObject.First);
            objectJObject.WriteTo(writer);
        }

        public override IAnalysisObject ReadJson(JsonReader reader, Type objectType, IAnalysisObject existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
