using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace GarveNor.Mappers
{
    /// <summary>
    /// Maps objects to a target type while keeping track of named references.
    /// </summary>
    public interface IObjectMapper
    {
        /// <summary>
        /// Type as a template for return and parameters, obj as an input that will be converted to object of type T.
        /// </summary>
        T Map<T>(object obj) where T : class;

        /// <summary>
        /// The action is given a dictionary to fill in for the mapping.
        /// </summary>
        T Map<T>(object obj, Action<IDictionary<string, object>> action) where T : class;

        /// <summary>
        /// Will clear all references stored on the mapper itself.
        /// </summary>
        void ClearReferencesMap();
        
        IReferenceDictionary ReferenceDictionary { get; set; }
    }
}
