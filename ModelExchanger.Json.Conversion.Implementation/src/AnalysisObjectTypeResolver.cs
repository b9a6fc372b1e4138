/*
 * Translates between the type name carried in an analysis object's JSON and the registered model
 * type, in both directions, through the shared type registry. Each failure throws
 * ArgumentException rather than returning null.
 */
using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;
using Newtonsoft.Json.Linq;

namespace ModelExchanger.Json.Conversion.Implementation
{
    public class AnalysisObjectTypeResolver : IAnalysisObjectTypeResolver
    {
        private readonly IAnalysisDataModelTypesInformation typeMapping;

        public AnalysisObjectTypeResolver(IAnalysisDataModelTypesInformation typeMapping)
        {
            this.typeMapping = Guard.IsNotNull(typeMapping, nameof(typeMapping));
        }

        public Type GetTypeInformationFromJObject(JObject jsonObject)
        {
            Guard.IsNotNull(jsonObject, nameof(jsonObject));

            // The property name is matched case-insensitively, so "analysisObjectType" also works,
            // but the value itself must match a registered name exactly.
            var typeValue = jsonObject.GetValue(nameof(AnalysisObjectTypeInformation.AnalysisObjectType), StringComparison.OrdinalIgnoreCase);
            if (typeValue == null)
                throw new ArgumentException("JSON object did not contain Analysis Object type information.");

            var typeMapString = typeValue.Value<string>();
            if (string.IsNullOrWhiteSpace(typeMapString))
                throw new ArgumentException("JSON object contains invalid Analysis Object type information", nameof(jsonObject));

            // For example, "StructuralLoadCase" resolves, while "structuralloadcase" returns null
            // and throws below.
            var type = typeMapping.GetType(typeMapString);
            if (type == null)
                throw new ArgumentException("Provided type information " + typeMapString + " was not found in list of registered types.", nameof(jsonObject));

            return type;
        }

        public string GetTypeInformationForJObject(Type t)
        {
            Guard.IsNotNull(t, nameof(t));
            Guard.IsAssignableTo<IAnalysisObject>(t, nameof(t));

            // The lookup is by exact type, so a subclass of a registered type throws here.
            var typeName = typeMapping.GetString(t);

            if (string.IsNullOrWhiteSpace(typeName))
                throw new ArgumentException("Type " + t.Name + " has not been found in the list of registered types.", nameof(t));

            return typeName;
        }
    }
}
