/*
 * Serializes FlexibleEnum values, and types derived from them, as their ToString text. It rebuilds
 * them by passing the read string to the type's public one-string constructor. CanConvert walks
 * the base-type chain, so subclasses of a closed FlexibleEnum<T> are handled as well.
 */
using System;
using GarveNor;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ModelExchanger.Json.Conversion.Implementation.Converters
{
    public sealed class FlexibleEnumConverter : JsonConverter, IJsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
            }
            else
            {
                writer.WriteValue(value.ToString());
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            // The target type must declare a public instance constructor taking a single string,
            // because reading restores the value only through that constructor.
            var constructor = objectType.GetConstructor(System.Reflection.BindingFlags.Public |
                                    System.Reflection.BindingFlags.Instance, null,
                new[] {typeof(string)}, null);
            // The loaded token is converted to a string, so the JSON value must be a string or
            // convertible to one.
            var name = JToken.Load(reader).Value<string>();
            var value = constructor.Invoke(new object[] {name});
            return value;
        }

        public override bool CanConvert(Type objectType)
        {
            // Matches any type that is, or derives from, a closed FlexibleEnum generic type.
            for (var type = objectType; type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(FlexibleEnum<>))
                    return true;
            }
            return false;
        }
    }
}
