/*
 * Marks a JSON converter that reports, for each object type, whether it can convert it.
 */
using ModelExchanger.Json.Conversion.Implementation.Converters;
using System;

namespace ModelExchanger.Json.Conversion.Implementation.Interfaces
{
    public interface IContractItemResolver : IJsonConverter
    {
        bool CanConvert(Type objectType);
    }
}
