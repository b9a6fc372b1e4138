using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.Json.Conversion.Implementation.Converters;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;
using Newtonsoft.Json;

namespace ModelExchanger.Json.Conversion.Implementation
{
    public class AnalysisObjectFactory : IAnalysisObjectFactory
    {
        private readonly IAnalysisDataModelTypesInformation admTypesInformation;

        public AnalysisObjectFactory(IAnalysisDataModelTypesInformation admTypesInformation)
        {
            this.admTypesInformation = Guard.IsNotNull(admTypesInformation, nameof(admTypesInformation));
        }

        public IAnalysisObject Create(Type analysisObjectType, JsonReader reader, JsonSerializer serializer)
        {
            Guard.IsNotNull(analysisObjectType, nameof(analysisObjectType));
            Guard.IsNotNull(reader, nameof(reader));
            Guard.IsNotNull(serializer, nameof(serializer));

            Guard.IsAssignableTo<IAnalysisObject>(analysisObjectType, nameof(analysisObjectType));


            // The constructor is checked even for collection types, so an unregistered type fails
            // here before any JSON is consumed.
            ConstructorInfo constructorInfo = admTypesInformation.GetConstructor(analysisObjectType);

            if (constructorInfo == null)
                throw new Exception("No valid constructor available for type " + analysisObjectType.Name);

            // Collection types skip the reflected constructor and let the collection converter build
            // them, since Populate fills an existing object's members rather than a list's items; it is
            // called directly because the serializer would hand the type back to the calling converter.
            var isEnumerable = typeof(IEnumerable).IsAssignableFrom(analysisObjectType);

            if (isEnumerable)
                return (IAnalysisObject)serializer.Converters.OfType<ObjectAsCollectionConverter>().First().ReadJson(reader, analysisObjectType, null, serializer);


            // Invoked with no arguments, matching the parameterless constructor the registry
            // stores.
            var instance = (IAnalysisObject)constructorInfo.Invoke(null);
            Update(instance, reader, serializer);

            return instance;
        }

        public void Update(IAnalysisObject instance, JsonReader reader, JsonSerializer serializer)
        {
            Guard.IsNotNull(instance, nameof(instance));
            Guard.IsNotNull(reader, nameof(reader));
            Guard.IsNotNull(serializer, nameof(serializer));

            // Populate fills members from the reader's current JSON object onto the existing
            // instance, so members absent from the JSON keep their constructor values. Collection
            // types go through the collection converter, which also fills in their elements.
            if (instance is IEnumerable)
                serializer.Converters.OfType<ObjectAsCollectionConverter>().First().ReadJson(reader, instance.GetType(), instance, serializer);
            else
                serializer.Populate(reader, instance);
        }
    }
}
