/*
 * Writes an analysis object as a short reference instead of its full content: one type-information
 * property followed by only its Id and Name. The type string comes from the injected resolver for
 * the object's runtime type. CanRead is false, so the serializer never routes reading here.
 */
using System;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ModelExchanger.Json.Conversion.Implementation.Converters
{
    public sealed class ReferenceObjectToJsonConverter :
        JsonConverter<IAnalysisObject>,
        IJsonConverter,
        IReferenceObjectToJsonConverter
    {
        private readonly IAnalysisObjectTypeResolver typeResolver;

        public ReferenceObjectToJsonConverter(IAnalysisObjectTypeResolver typeResolver)
        {
            this.typeResolver = Guard.IsNotNull<IAnalysisObjectTypeResolver>(typeResolver, nameof (typeResolver));
        }

        public override bool CanWrite => true;

        public override bool CanRead => false;

        public override void WriteJson(
          JsonWriter writer, IAnalysisObject value, JsonSerializer serializer)
        {
            JsonSerializer serializer1 = serializer.CreateLocalSerializer((JsonConverter) this);
            string jobjectTypeInformation = this.typeResolver.GetTypeInformationForJObject(value.GetType());
            AnalysisObjectTypeInformation value1 = new AnalysisObjectTypeInformation(jobjectTypeInformation);
            JObject jobject1 = JObject.FromObject((object) value1, serializer1);
            JObject jobject2 = JObject.FromObject((object) value, serializer1);
            // Names match ignoring case. The kept properties are collected before RemoveAll
            // empties the object. Example: an object serialized with Id, Name, Length and Nodes
            // ends up with the type property, Id and Name.
            JProperty[] array = jobject2.Children<JProperty>().Where<JProperty>((Func<JProperty, bool>) (x => x.Name.Equals("Id", StringComparison.OrdinalIgnoreCase) || x.Name.Equals("Name", StringComparison.OrdinalIgnoreCase))).ToArray<JProperty>();
            jobject2.RemoveAll();
            foreach (JProperty jproperty in array)
                jobject2.Add((object) jproperty);
            // Only the first property of the serialized type information is added, and it goes
            // ahead of Id and Name.
            jobject2.AddFirst(jobject1.First);
            jobject2.WriteTo(writer);
        }

        public override IAnalysisObject ReadJson(
          JsonReader reader,
          System.Type objectType,
          IAnalysisObject existingValue,
          bool hasExistingValue,
          JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
