/*
 * Reads JSON objects into IAnalysisObject instances and reuses instances the injected reference
 * resolver already holds instead of creating duplicates. ReadJson loads the token into a JObject,
 * then branches on the requested type. For IAnalysisObject itself, the type resolver supplies the
 * concrete type, and an object found by id is updated from the JSON. For a more specific type, the
 * object is looked up by id, or by name when there is no id, and is returned as found. On a miss
 * the factory creates the object and the resolver records it, so what the resolver holds depends
 * on the order in which objects are read.
 */
using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ModelExchanger.Json.Conversion.Implementation.Extensions;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;

namespace ModelExchanger.Json.Conversion.Implementation.Converters
{
    public sealed class AnalysisObjectFromJsonConverter : JsonConverter<IAnalysisObject>, IJsonConverter
    {
        private readonly IAnalysisObjectReferenceResolver referenceResolver;
        private readonly IAnalysisObjectFactory analysisObjectFactory;
        private readonly IAnalysisObjectTypeResolver typeResolver;

        public AnalysisObjectFromJsonConverter(IAnalysisObjectTypeResolver typeResolver, IAnalysisObjectFactory analysisObjectFactory, IAnalysisObjectReferenceResolver referenceResolver)
        {
            this.typeResolver = typeResolver.IsNotNull(nameof(typeResolver));
            this.analysisObjectFactory = analysisObjectFactory.IsNotNull(nameof(analysisObjectFactory));
            this.referenceResolver = referenceResolver.IsNotNull(nameof(referenceResolver));
        }

        /// <summary>
        /// CanWrite false makes Newtonsoft skip this converter when serializing, so a serializer
        /// never reaches WriteJson.
        /// </summary>
        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }

        public override bool CanRead
        {
            get
            {
                return true;
            }
        }

        public override void WriteJson(JsonWriter writer, IAnalysisObject value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
        
        public override IAnalysisObject ReadJson(JsonReader reader, Type objectType, IAnalysisObject existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            reader.IsNotNull(nameof(reader));
            objectType.IsNotNull(nameof(objectType));
            serializer.IsNotNull(nameof(serializer));
            objectType.IsAssignableTo<IAnalysisObject>(nameof(objectType));

            // JObject.Load throws on any token that does not start an object, so a JSON null is
            // answered here first.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            // Loads the whole object and leaves the reader past it. Id and name are matched
            // case-insensitively, so "ID" or "Name" are found too.
            var jsonObject = JObject.Load(reader);
            var id = jsonObject.GetValue("id", StringComparison.OrdinalIgnoreCase);
            var name = jsonObject.GetValue("name", StringComparison.OrdinalIgnoreCase);

            // Example: an element of an IAnalysisObject[] is requested as IAnalysisObject and
            // takes the first branch; a property typed as a concrete model class takes the second.
            if (objectType == typeof(IAnalysisObject))
            {
                return CreateAnalysisObjectFromJObject(jsonObject, id, serializer);
            }
            return GetOrCreateConcreteIAnalysisObjectImplementation(objectType, jsonObject, id, name, serializer);
        }

        private IAnalysisObject CreateAnalysisObjectFromJObject(JObject jsonObject, JToken id, JsonSerializer serializer)
        {
            // A missing id becomes Guid.Empty for the lookup. A present id that is not a Guid
            // makes the Guid constructor throw FormatException.
            var admId = id == null ? Guid.Empty : new Guid(id.ToString());

            var concreteType = typeResolver.GetTypeInformationFromJObject(jsonObject);

            // A fresh reader over the loaded JObject is needed, because the original reader has
            // already consumed the object.
            var idReader = jsonObject.CreateReader();

            var analysisObject = referenceResolver.GetReferenceObjectById(concreteType, admId);
            // A found object is updated in place from the JSON and keeps its identity. Otherwise a
            // new object is created and registered under the resolved type.
            if (analysisObject != null)
            {
                analysisObjectFactory.Update(analysisObject, idReader, serializer);
            }
            else
            {
                analysisObject = analysisObjectFactory.Create(concreteType, idReader, serializer);
                referenceResolver.AddReferenceObject(concreteType, analysisObject);
            }
            return analysisObject;
        }

        /// <summary>
        /// Unlike CreateAnalysisObjectFromJObject, this path returns an existing object unchanged;
        /// the JSON body is read only when a new object has to be created.
        /// </summary>
        private IAnalysisObject GetOrCreateConcreteIAnalysisObjectImplementation(Type typeOfReferenceObject, JObject jsonObject,
            JToken id, JToken name, JsonSerializer serializer)
        {

            // An AnalysisObjectType key in the JSON, in any letter case, replaces the requested
            // type with the one the type resolver derives.
            if (jsonObject.ContainsKey("AnalysisObjectType", StringComparison.OrdinalIgnoreCase))
            {
                typeOfReferenceObject = typeResolver.GetTypeInformationFromJObject(jsonObject);
            }
            // Requires an id or a name that is not whitespace; with neither, a plain Exception
            // naming the type is thrown.
            if (id == null || String.IsNullOrWhiteSpace(id.ToString()))
            {
                if (name == null || String.IsNullOrWhiteSpace(name.ToString()))
                {
                    throw new Exception("Unable to process Type " + typeOfReferenceObject.Name +
                                        " because we don't have an ID or name.");
                }
            }

            // Id wins over name when both are present, and Guid.Parse throws FormatException when
            // the id is not a Guid.
            if (id != null && !String.IsNullOrWhiteSpace(id.ToString()))
            {
                var admId = Guid.Parse(id.ToString());

                return GetOrCreateObjectById(typeOfReferenceObject, admId, jsonObject, serializer);
            }

            if (name != null && !String.IsNullOrWhiteSpace(name.ToString()))
            {
                var admName = name.ToString();
                return GetOrCreateObjectByName(typeOfReferenceObject, admName, jsonObject, serializer);
            }
            return null;
        }

        /// <summary>
        /// Looks up by type and Guid. On a miss, the factory builds the object from the whole JSON
        /// and the resolver records it under that type.
        /// </summary>
        private IAnalysisObject GetOrCreateObjectById(Type typeOfReferenceObject, Guid admId, JObject jsonObject, JsonSerializer serializer)
        {
            var analysisObject = referenceResolver.GetReferenceObjectById(typeOfReferenceObject, admId);
            if (analysisObject == null)
            {
                analysisObject = analysisObjectFactory.Create(typeOfReferenceObject, jsonObject.CreateReader(), serializer);
                referenceResolver.AddReferenceObject(typeOfReferenceObject, analysisObject);
            }
            return analysisObject;
        }

        /// <summary>
        /// Name lookup path. On a miss, the JObject is edited in place before creation so the new
        /// object receives an id.
        /// </summary>
        private IAnalysisObject GetOrCreateObjectByName(Type typeOfReferenceObject, String admName, JObject jsonObject, JsonSerializer serializer)
        {
            var analysisObject = referenceResolver.GetReferenceObjectByName(typeOfReferenceObject, admName);
            if (analysisObject == null)
            {
                // When no key spelled exactly "id" exists, one is added with an empty value, so
                // the branch below can replace it.
                if (!jsonObject.ContainsKey("id"))
                {
                    jsonObject.Add(new JProperty("id", string.Empty));
                }
                var id = jsonObject["id"].Value<string>();
                // && binds tighter than ||, so an empty or whitespace id, or one that parses to
                // Guid.Empty, gets a new Guid string; for example {"name":"Beam"} becomes
                // {"name":"Beam","id":"<new Guid>"}. A non-empty id that is not a Guid is kept as
                // it is.
                if (string.IsNullOrWhiteSpace(id) || Guid.TryParse(id, out var guid) && Guid.Empty == guid)
                {
                    var idProperty = jsonObject.Property("id");
                    idProperty.Value = Guid.NewGuid().ToString();
                }
                analysisObject = analysisObjectFactory.Create(typeOfReferenceObject, jsonObject.CreateReader(), serializer);
                referenceResolver.AddReferenceObject(typeOfReferenceObject, analysisObject);
            }
            return analysisObject;
        }
    }
}
