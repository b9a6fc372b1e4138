/*
 * Handles model types that are both analysis objects and enumerable, keeping their ordinary
 * properties and their elements in one JSON object. Writing serializes the object's properties,
 * then appends a "$values" array built by enumerating the value. Reading creates or reuses an
 * instance and populates its properties from the JSON object. It then uses reflection to find the
 * one non-public field that stores the elements and sets it from "$values". The element type is
 * taken at run time from the type's IEnumerable<T> interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Attributes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ModelExchanger.Shared.Models.Interfaces;

namespace ModelExchanger.Json.Conversion.Implementation.Converters
{
    public sealed class ObjectAsCollectionConverter : JsonConverter, IJsonConverter
    {
        private readonly IAnalysisDataModelTypesInformation admTypesInformation;

        public ObjectAsCollectionConverter(IAnalysisDataModelTypesInformation admTypesInformation)
        {
            this.admTypesInformation = admTypesInformation;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Guard.IsNotNull<JsonWriter>(writer, nameof (writer));
            Guard.IsNotNull<JsonSerializer>(serializer, nameof (serializer));
            if (value == null)
            {
                writer.WriteNull();
            }
            else
            {
                JsonSerializer serializer1 = serializer.CreateLocalSerializer((JsonConverter) this);
                // The value must serialize to a JSON object through the local serializer, since
                // JObject.FromObject throws for any other token.
                JObject result = JObject.FromObject(value, serializer1);
                this.WriteValues((IEnumerable) value, result, serializer1);
                result.WriteTo(writer);
            }
        }

        private void WriteValues(IEnumerable values, JObject result, JsonSerializer serializer)
        {
            JArray jarray = new JArray();
            foreach (object obj in values)
            {
                // Strings go in as plain JSON strings, and every other element must serialize to a
                // JSON object. Example: a string "a" and a coordinate give "$values": ["a",
                // {...}].
                if (obj is string)
                    jarray.Add(obj);
                else
                    jarray.Add((JToken) JObject.FromObject(obj, serializer));
            }
            // JObject.Add throws if the serialized properties already hold a "$values" key.
            result.Add("$values", (JToken) jarray);
        }

        public override object ReadJson(
          JsonReader reader,
          Type objectType,
          object existingValue,
          JsonSerializer serializer)
        {
            Guard.IsNotNull<JsonReader>(reader, nameof (reader));
            Guard.IsNotNull<JsonSerializer>(serializer, nameof (serializer));
            Guard.IsNotNull<System.Type>(objectType, nameof (objectType));
            // The constructor must take no arguments, because it is invoked with a null argument
            // array below.
            var constructor = this.admTypesInformation.GetConstructor(objectType);
            JsonSerializer serializer1 = serializer.CreateLocalSerializer((JsonConverter) this);
            // The instance is built (unless an existing one is to be filled) before the null check,
            // so the constructor runs even when a JSON null is read.
            IAnalysisObject instance = (IAnalysisObject) existingValue ?? (IAnalysisObject) constructor.Invoke((object[]) null);
            if (reader.TokenType == JsonToken.Null)
                return null;
            
            JObject jobject = JObject.Load(reader);
            // Populate fills the ordinary properties first. ReadValues then sets the element
            // field, overwriting whatever it held.
            serializer1.Populate(jobject.CreateReader(), (object) instance);
            this.ReadValues(jobject, instance, objectType, serializer1);
            return (object) instance;
        }

        private void ReadValues(
          JObject obj, IAnalysisObject instance, System.Type instanceType,
          JsonSerializer serializer)
        {
            // GetInterface by name requires exactly one implemented IEnumerable<T>; several make
            // the lookup ambiguous. Its T is the element type.
            System.Type elementType = instanceType.GetInterface("IEnumerable`1").GetGenericArguments()[0];
            // Exactly one field must match, and it must be declared on the instance type itself,
            // because private fields of base classes are not returned. A field matches if its type
            // is IEnumerable<T> or implements it.
            System.Reflection.FieldInfo field = ((IEnumerable<System.Reflection.FieldInfo>) instanceType.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)).Single<System.Reflection.FieldInfo>((Func<System.Reflection.FieldInfo, bool>) (x => x.FieldType.GetInterface("IEnumerable`1") != (System.Type) null && x.FieldType.GetInterface("IEnumerable`1").GetGenericArguments()[0] == elementType || x.FieldType.Name == "IEnumerable`1" && x.FieldType.GetGenericArguments()[0] == elementType));
            // The empty array supplies the array type used to deserialize "$values" and is also
            // the value stored when that key is absent.
            Array array = Array.CreateInstance(elementType, 0);
            System.Type type = array.GetType();
            if (obj.ContainsKey("$values"))
            {
                Array sourceArray = serializer.Deserialize(obj["$values"].CreateReader(), type) as Array;
                
                System.Reflection.MethodInfo methodInfo = typeof (ObjectAsCollectionConverter).GetMethod("ConvertArray", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                // ConvertArray is closed over the element type known only at run time. Example: a
                // type implementing IEnumerable<ICoordinate> with two entries in "$values" gets a
                // List<ICoordinate> of count 2 in its field.
                System.Reflection.MethodInfo genericMethod = methodInfo.MakeGenericMethod(elementType);
                object obj1 = genericMethod.Invoke((object) null, new object[1]
                {
                    (object) sourceArray
                });
                // The field receives a List<T> here and a T[] below, so its type must accept both,
                // as IEnumerable<T> does.
                field.SetValue((object) instance, obj1);
            }
            else
            {
                field.SetValue((object) instance, (object) array);
            }
        }

        public override bool CanConvert(System.Type objectType)
        {
            var flag = typeof (IEnumerable).IsAssignableFrom(objectType) && typeof (IAnalysisObject).IsAssignableFrom(objectType);
            return flag;
        }

        private static List<T> ConvertArray<T>(Array input)
        {
            return input.Cast<T>().ToList<T>();
        }
    }
}
