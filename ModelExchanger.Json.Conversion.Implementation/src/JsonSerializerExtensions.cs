/*
 * Creates a serializer that carries over another serializer's settings and all its converters but
 * one. This lets a converter serialize the value it is handling without being chosen for that
 * value again.
 */
using System.Linq;
using Newtonsoft.Json;

namespace ModelExchanger.Json.Conversion.Implementation
{
    public static class JsonSerializerExtensions
    {
        public static JsonSerializer CreateLocalSerializer(this JsonSerializer serializer, JsonConverter currentConverter)
        {
            // Only the properties listed here are copied; Error event subscribers and any setting
            // not named here keep their defaults. ContractResolver and ReferenceResolver are the
            // same instances, so contract caches and reference tracking are shared with the source
            // serializer.
            var copiedSerializer = new JsonSerializer
            {
                Culture = serializer.Culture,
                CheckAdditionalContent = serializer.CheckAdditionalContent,
                Context = serializer.Context,
                ContractResolver = serializer.ContractResolver,
                TypeNameHandling = serializer.TypeNameHandling,
                TypeNameAssemblyFormatHandling = serializer.TypeNameAssemblyFormatHandling,
                Formatting = serializer.Formatting,
                ConstructorHandling = serializer.ConstructorHandling,
                DateFormatHandling = serializer.DateFormatHandling,
                DateFormatString = serializer.DateFormatString,
                DateParseHandling = serializer.DateParseHandling,
                DateTimeZoneHandling = serializer.DateTimeZoneHandling,
                DefaultValueHandling = serializer.DefaultValueHandling,
                EqualityComparer = serializer.EqualityComparer,
                FloatFormatHandling = serializer.FloatFormatHandling,
                FloatParseHandling = serializer.FloatParseHandling,
                MaxDepth = serializer.MaxDepth,
                MetadataPropertyHandling = serializer.MetadataPropertyHandling,
                MissingMemberHandling = serializer.MissingMemberHandling,
                NullValueHandling = serializer.NullValueHandling,
                ObjectCreationHandling = serializer.ObjectCreationHandling,
                PreserveReferencesHandling = serializer.PreserveReferencesHandling,
                ReferenceLoopHandling = serializer.ReferenceLoopHandling,
                ReferenceResolver = serializer.ReferenceResolver,
                SerializationBinder = serializer.SerializationBinder,
                StringEscapeHandling = serializer.StringEscapeHandling,
                TraceWriter = serializer.TraceWriter
            };


            // Excludes by reference and keeps the rest in order: for [A, current, B] the copy gets
            // [A, B]. Another instance of the same converter class would stay.
            foreach (var converter in serializer.Converters.Where(x => x != currentConverter))
            {
                copiedSerializer.Converters.Add(converter);
            }

            return copiedSerializer;
        }
    }
}
