/*
 * Reads a JSON array of polymorphic items by handing each element to an item converter and
 * collecting the results into an array. Writing is left to Json.NET's default serialization.
 */
using GarveNor.CodeContracts;
using JetBrains.Annotations;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.Json.Conversion.Implementation.Converters.Shared
{
    public abstract class ReadJsonForAncestorPropertyCollectionConverter<Tancestor, Tenum> : JsonConverter<IEnumerable<Tancestor>>
       where Tancestor : class
          where Tenum : struct, Enum
    {
        private readonly ReadJsonForAncestorPropertyConverter<Tancestor, Tenum> itemConverter;

        public ReadJsonForAncestorPropertyCollectionConverter([NotNull] ReadJsonForAncestorPropertyConverter<Tancestor, Tenum> itemConverter)
        {
            this.itemConverter = Guard.IsNotNull(itemConverter, nameof(itemConverter));
        }

        public override void WriteJson(JsonWriter writer, IEnumerable<Tancestor> value, JsonSerializer serializer)
        {
            throw new InvalidOperationException("Use default serialization.");
        }

        /// <summary>
        /// Json.NET calls this with the reader on the array start, so each Read moves to the next
        /// element or to EndArray. With the 1D item converter, [{"resultType":"InternalForces"},
        /// null] gives two items, an InternalForces1D and a default Deformation1D, because a null
        /// element yields the default item instead of null. An empty array "[]" gives an empty
        /// result, and existingValue is ignored.
        /// </summary>
        public override IEnumerable<Tancestor> ReadJson(JsonReader reader, Type objectType, IEnumerable<Tancestor> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var collection = new List<Tancestor>();
            while (reader.Read())
            {
                if (reader.TokenType == JsonToken.EndArray)
                {
                    break;
                }

                // The item converter loads the whole element with JObject.Load, which leaves the
                // reader on the element's end token so the next Read reaches the following
                // element.
                var result = itemConverter.ReadJson(reader, typeof(Tancestor), default(Tancestor), serializer) as Tancestor;
                collection.Add(result);
            }

            return collection.ToArray();
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override bool CanRead => true;
    }
}
