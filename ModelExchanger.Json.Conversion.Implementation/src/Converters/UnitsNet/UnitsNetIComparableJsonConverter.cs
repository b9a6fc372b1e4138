/*
 * Reads values declared as IComparable, recognizing the unit/value object shape and turning it
 * into a UnitsNet quantity. CanWrite is false, so such values are written by default
 * serialization.
 */
using System;
using GarveNor;
using GarveNor.CodeContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ModelExchanger.Json.Conversion.Implementation.Converters.UnitsNet
{
    public sealed class UnitsNetIComparableJsonConverter : UnitsNetBaseJsonConverter<IComparable>
    {
        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, IComparable value, JsonSerializer serializer)
        {
            throw new NotImplementedException("Serialization of IComparable is handled by default serialization");
        }

        public override IComparable ReadJson(JsonReader reader, Type objectType, IComparable existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            Guard.IsNotNull<JsonReader>(reader, nameof (reader));
            Guard.IsNotNull<JsonSerializer>(serializer, nameof (serializer));
            if (reader.TokenType == JsonToken.Null)
                return null;

            JsonSerializer serializer1 = serializer.CreateLocalSerializer((JsonConverter) this);
            JToken jsonToken = JToken.Load(reader);
            // The generic base accepts any type assignable to IComparable. A more specific target
            // type is therefore deserialized directly as that type.
            if (objectType != typeof (IComparable))
                return jsonToken.ToObject(objectType, serializer1) as IComparable;

            ValueUnit valueUnit = this.ReadValueUnit(jsonToken);
            // Tokens that are not a unit/value object fall back to default deserialization as
            // IComparable.
            return valueUnit == null ? jsonToken.ToObject<IComparable>(serializer1) : this.ConvertValueUnit(valueUnit) as IComparable;
        }
    }
}
