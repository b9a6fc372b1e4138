/*
 * Declares mapping a JSON object to a Type, and a Type to the string describing it.
 */
using JetBrains.Annotations;
using Newtonsoft.Json.Linq;
using System;

namespace ModelExchanger.Json.Conversion.Implementation.Interfaces
{
    public interface IAnalysisObjectTypeResolver
    {
        Type GetTypeInformationFromJObject([NotNull] JObject jsonObject);

        string GetTypeInformationForJObject(Type t);
    }
}
