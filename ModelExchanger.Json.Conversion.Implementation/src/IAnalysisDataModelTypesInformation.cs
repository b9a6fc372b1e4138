/*
 * Declares a two-way lookup between types and strings, a constructor lookup per type, and a
 * registration count; GetType accepts null.
 */
using JetBrains.Annotations;
using Newtonsoft.Json;
using System;
using System.Reflection;

namespace ModelExchanger.Json.Conversion.Implementation 
{
    public interface IAnalysisDataModelTypesInformation
    {
        Type GetType([CanBeNull] string value);

        string GetString(Type value);

        ConstructorInfo GetConstructor(Type type);

        int RegistrationCount { get; }

    }
}
