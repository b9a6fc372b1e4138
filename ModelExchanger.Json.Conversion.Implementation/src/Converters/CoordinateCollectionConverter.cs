/*
 * Converts sequences of coordinates to and from JSON arrays, handing each element to the
 * coordinate converter held in a field. Writing and reading both build a local serializer from the
 * caller's one and add that coordinate converter to it, so every element passes through
 * CoordinateConverter while the collection itself is handled here. A null or empty sequence is
 * written as an empty array, but a JSON null is read back as null. A null sequence therefore comes
 * back as an empty list after a round trip.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ModelExchanger.Shared.Models.Interfaces;

namespace ModelExchanger.Json.Conversion.Implementation.Converters
{
    public sealed class CoordinateCollectionConverter : JsonConverter<IEnumerable<ICoordinate>>, IJsonConverter, ICoordinateCollectionConverter
    {
        /// <summary>
        /// Holds the constructor argument only when it is a CoordinateConverter; the as cast yields
        /// null for any other implementation of the interface.
        /// </summary>
        private readonly CoordinateConverter coordinateConverter;

        public CoordinateCollectionConverter(ICoordinateConverter coordinateConverter)
        {
            this.coordinateConverter = Guard.IsNotNull<ICoordinateConverter>(coordinateConverter, nameof (coordinateConverter)) as CoordinateConverter;
        }

        public override void WriteJson(JsonWriter writer, IEnumerable<ICoordinate> value, JsonSerializer serializer)
        {
            Guard.IsNotNull<JsonWriter>(writer, nameof (writer));
            Guard.IsNotNull<JsonSerializer>(serializer, nameof (serializer));
            JArray jarray = new JArray();
            // Null and empty share this branch, so both produce "[]".
            if (value == null || !value.Any<ICoordinate>())
            {
                jarray.WriteTo(writer);
            }
            else
            {
                JsonSerializer localSerializer = serializer.CreateLocalSerializer(this);
                localSerializer.Converters.Add((JsonConverter) this.coordinateConverter);
                foreach (ICoordinate coordinate in value)
                {
                    // Each element must serialize to a JSON object. A null element serializes to a
                    // JSON null, and JObject.FromObject throws for it.
                    JObject jobject = JObject.FromObject(coordinate, localSerializer);
                    jarray.Add((JToken) jobject);
                }
                jarray.WriteTo(writer);
            }
        }

        public override IEnumerable<ICoordinate> ReadJson(JsonReader reader, System.Type objectType, IEnumerable<ICoordinate> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            Guard.IsNotNull<JsonReader>(reader, nameof (reader));
            Guard.IsNotNull<JsonSerializer>(serializer, nameof (serializer));
            JsonSerializer localSerializer = serializer.CreateLocalSerializer(this);
            localSerializer.Converters.Add((JsonConverter) this.coordinateConverter);
            if (reader.TokenType == JsonToken.Null)
                return (IEnumerable<ICoordinate>) null;
            // Otherwise the token must be an array; an object makes JArray.Load throw instead
            // of returning null.
            JArray jarray = JArray.Load(reader);
            // Elements are collected in order into a List, so the returned sequence is fully
            // materialized and keeps the array's order and count.
            List<ICoordinate> coordinateList = new List<ICoordinate>();
            foreach (JToken jtoken in jarray)
            {
                ICoordinate coordinate = jtoken.ToObject<ICoordinate>(localSerializer);
                coordinateList.Add(coordinate);
            }
            return (IEnumerable<ICoordinate>) coordinateList;
        }
    }
}
