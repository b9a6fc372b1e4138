using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.Shared.Implementation.Parsers
{
    /// <summary>
    /// String array parser.
    /// </summary>
    public static class StringArrayParser
    {
        /// <summary>
        /// Parse string to string collection.
        /// </summary>
        /// <param name="data">Source string to be parsed.</param>
        /// <param name="separator">Item separator in the string.</param>
        /// <returns>A collection of parsed strings (possibly empty, but not null).</returns>
        public static IList<string> ParseString(string data, char separator)
        {
            // Null, empty or whitespace-only input gives an empty list rather than a single empty
            // item.
            return string.IsNullOrWhiteSpace(data)
                ? (IList<string>)new List<string>()
                : data.Split(separator);
        }

        /// <summary>
        /// Parse the array of string items.
        /// </summary>
        /// <param name="data">Source data items to be parsed.</param>
        /// <param name="separator">Item separator.</param>
        /// <returns>A combined string.</returns>
        public static string ParseArray(IList<string> data, string separator)
        {
            // A blank separator gives an empty result even when there are items, so a whitespace
            // separator cannot be used to join.
            return data == null || data.Count == 0 || string.IsNullOrWhiteSpace(separator)
                ? string.Empty
                : string.Join(separator, data.ToArray());
        }
    }
}
