/*
 * Tests for a key under a given string comparison. A key holding JSON null still counts, because
 * GetValue returns a JValue for it.
 */
using System;
using Newtonsoft.Json.Linq;

namespace ModelExchanger.Json.Conversion.Implementation.Extensions
{
    public static class JObjectExtensions
    {
        public static bool ContainsKey(this JObject jObject, String key, StringComparison stringComparison)
        {
            var value = jObject.GetValue(key, stringComparison);
            return value != null;
        }
    }
}
