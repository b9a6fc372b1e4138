/*
 * Reads and writes a single coordinate as a JSON object, with two shapes depending on whether the
 * coordinate is also an analysis object. For analysis objects the writer adds the reference
 * converter. The reader looks for an "AnalysisObjectType" property to choose between deserializing
 * through IAnalysisObject and building a plain Coordinate. Plain coordinates are written without
 * their Name property, and null maps to JSON null in both directions.
 */
using System;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ModelExchanger.Shared.Models.Interfaces;

namespace ModelExchanger.Json.Conversion.Implementation.Converters
{
    public sealed class CoordinateConverter : JsonConverter<ICoordinate>, IJsonConverter, ICoordinateConverter
    {
        /// <summary>
        /// Set from the constructor argument only when it is a ReferenceObjectToJsonConverter; the
        /// as cast gives null for other implementations.
        /// </summary>
        private readonly ReferenceObjectToJsonConverter referenceObjectToJsonConverter;

        public CoordinateConverter(IReferenceObjectToJsonConverter referenceObjectToJsonConverter)
        {
            this.referenceObjectToJsonConverter = Guard.IsNotNull<IReferenceObjectToJsonConverter>(referenceObjectToJsonConverter, nameof (referenceObjectToJsonConverter)) as ReferenceObjectToJsonConverter;
        }

        public override void WriteJson(JsonWriter writer, ICoordinate value, JsonSerializer serializer)
        {
            Guard.IsNotNull<JsonWriter>(writer, nameof (writer));
            Guard.IsNotNull<JsonSerializer>(serializer, nameof (serializer));
            JsonSerializer serializer1 = serializer.CreateLocalSerializer((JsonConverter) this);
            if (value == null)
            {
                writer.WriteNull();
            }
            else
            {
                if (value is IAnalysisObject)
                {
                    // With this converter added, analysis objects met while serializing are
                    // written in the reduced reference form that ReferenceObjectToJsonConverter
                    // produces.
                    serializer1.Converters.Add((JsonConverter) this.referenceObjectToJsonConverter);
                    JObject.FromObject((object) value, serializer1).WriteTo(writer);
                }
                else
                {
                    JObject jobject1 = JObject.FromObject((object) value, serializer1);
                    // Single requires exactly one property named "Name" ignoring case; zero or
                    // several matches throw InvalidOperationException.
                    JProperty jproperty = jobject1.Children<JProperty>().Single<JProperty>((Func<JProperty, bool>) (x => x.Name.Equals("Name", StringComparison.OrdinalIgnoreCase)));
                    jobject1.Remove(jproperty.Name);
                    JObject jobject2 = jobject1;
                    jobject2.WriteTo(writer);
                }
            }
        }

        public override ICoordinate ReadJson(
          JsonReader reader,
          Type objectType,
          ICoordinate existingValue,
          bool hasExistingValue,
          JsonSerializer serializer)
        {
            Guard.IsNotNull<JsonReader>(reader, nameof (reader));
            Guard.IsNotNull<JsonSerializer>(serializer, nameof (serializer));
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            JObject o = JObject.Load(reader);
            // The lookup ignores case, so "analysisObjectType" also selects the analysis-object
            // path.
            var typeInformation = o.GetValue("AnalysisObjectType", StringComparison.OrdinalIgnoreCase);
            JsonSerializer serializer1 = serializer.CreateLocalSerializer((JsonConverter) this);
            // On the analysis-object path, a result that is not an ICoordinate becomes null
            // through the as cast. Without the type property, the concrete Coordinate class is
            // used.
            return typeInformation != null ? o.ToObject<IAnalysisObject>(serializer1) as ICoordinate : o.ToObject<Coordinate>(serializer1);
        }
    }
}
