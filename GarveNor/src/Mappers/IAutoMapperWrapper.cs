/*
 * Declares a mapping contract that converts an object to a requested type, optionally with a
 * dictionary callback, or onto an existing destination instance.
 */
using System;
using System.Collections.Generic;

namespace GarveNor.Mappers
{
    public interface IAutoMapperWrapper
    {
        T Map<T>(object obj);
        T Map<T>(object obj, Action<IDictionary<string, object>> action);
        TDestination Map<TSource, TDestination>(TSource source, TDestination destination);
        bool IsRegistered(Type t);
        void ClearReferencesMap();

        IReferenceDictionary ReferenceDictionary { get; set; }
    }
}
