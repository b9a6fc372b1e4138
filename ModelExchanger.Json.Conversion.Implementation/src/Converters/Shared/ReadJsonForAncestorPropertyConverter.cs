/*
 * Base class for reading polymorphic JSON. The object is loaded as a JObject, a named
 * discriminator property is parsed into an enum, the subclass creates the matching instance, and
 * the serializer populates that instance from the same JObject. Subclasses supply the property
 * name, a fallback enum value, a default instance and the enum-to-instance mapping. Writing is
 * disabled, so default serialization is used.
 */
using GarveNor.CodeContracts;
using JetBrains.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace ModelExchanger.Json.Conversion.Implementation.Converters.Shared
{
       public abstract class ReadJsonForAncestorPropertyConverter<Tancestor, Tenum> : JsonConverter, IJsonConverter
       where Tancestor : class
       where Tenum : struct, Enum
    {
        private string propertyName;
        private Tenum defaultEnum;

        protected abstract Tancestor CreateDefaultItem();

        protected abstract Tancestor CreateValueForEnum(Tenum valueEnum);

        public ReadJsonForAncestorPropertyConverter([NotNull] string propertyName, Tenum defaultEnum)
        {
            this.propertyName = Guard.IsNotNull(propertyName, nameof(propertyName));
            this.defaultEnum = Guard.IsDefined(defaultEnum, nameof(defaultEnum));
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(Tancestor).IsAssignableFrom(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new InvalidOperationException("Use default serialization.");
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            Guard.IsNotNull(reader, nameof(reader));
            Guard.IsNotNull(serializer, nameof(serializer));

            // A JSON null yields the subclass's default item rather than null.
            var jsonObject = reader.TokenType == JsonToken.Null ? null : JObject.Load(reader);
            var instance = CreateDefaultItem();
            if (jsonObject == null)
            {
                return instance;
            }

            var propertyName = this.propertyName;
            // Without the type property the default item is populated with the object's other
            // values and returned.
            if (!jsonObject.ContainsKey(propertyName))
            {
                serializer.Populate(jsonObject.CreateReader(), instance);
                return instance;
            }

            // Enum.TryParse is case-sensitive here, so "internalForces" does not match
            // InternalForces and falls back to the default enum, as does a null or unknown value.
            // A numeric string such as "7" parses even when no member has that value.
            string value = jsonObject[propertyName].Value<string>();
            Tenum typeOfInterface;
            var successful = Enum.TryParse(value, out typeOfInterface);
            if (!successful)
            {
                typeOfInterface = this.defaultEnum;
            }

            // Once the discriminator is present, the default item created above is discarded and
            // replaced by the subclass instance.
            instance = CreateValueForEnum(typeOfInterface);

            // The original reader has already moved past the object, so Populate reads from a new
            // reader over the loaded JObject.
            serializer.Populate(jsonObject.CreateReader(), instance);

            return instance;
        }
    }
}
