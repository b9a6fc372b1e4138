/*
 * Declares creating an analysis object of a given type from a JSON reader, and updating an
 * existing instance from one.
 */
using ModelExchanger.AnalysisDataModel;
using Newtonsoft.Json;
using System;

namespace ModelExchanger.Json.Conversion.Implementation.Interfaces
{
    public interface IAnalysisObjectFactory
    {
        IAnalysisObject Create(Type analysisObjectType, JsonReader reader, JsonSerializer serializer);
        void Update(IAnalysisObject instance, JsonReader reader, JsonSerializer serializer);
    }
}
