/*
 * Writes any UnitsNet quantity as a unit/value object and reads that object back into a quantity.
 */
using System;
using GarveNor;
using GarveNor.CodeContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnitsNet;

namespace ModelExchanger.Json.Conversion.Implementation.Converters.UnitsNet
{
    public sealed class UnitsNetIQuantityJsonConverter : UnitsNetBaseJsonConverter<IQuantity>
    {
        public override void WriteJson(JsonWriter writer, IQuantity value, JsonSerializer serializer)
        {
            Guard.IsNotNull<JsonWriter>(writer, nameof (writer));
            Guard.IsNotNull<JsonSerializer>(serializer, nameof (serializer));
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            ValueUnit valueUnit = this.ConvertIQuantity(value);
            // The pair is written by the caller's serializer, so its property names follow that
            // serializer's settings. Reading matches "Unit" and "Value" ignoring case, so either
            // casing reads back.
            serializer.Serialize(writer, (object) valueUnit);
        }

        public override IQuantity ReadJson(JsonReader reader, Type objectType, IQuantity existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            Guard.IsNotNull<JsonReader>(reader, nameof (reader));
            Guard.IsNotNull<JsonSerializer>(serializer, nameof (serializer));
            if (reader.TokenType == JsonToken.Null)
                return null;

            JToken jsonToken = JToken.Load(reader);
            ValueUnit valueUnit = this.ReadValueUnit(jsonToken);
            // A token without both Unit and Value gives a null ValueUnit. ConvertValueUnit then
            // returns null instead of throwing.
            return this.ConvertValueUnit(valueUnit);
        }
    }
}
