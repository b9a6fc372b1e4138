/*
 * Adapts an AutoMapper IMapper to the object-mapper interface and passes the same reference
 * dictionary to every mapping through the options' Items under the key "ReferenceDictionary".
 * ClearReferencesMap resets that dictionary and the subsoil resolver cache together.
 */
using AutoMapper;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters;
using System;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Conversion.Implementation
{
    /// <summary>
    /// Serves as a wrapper around AutoMapper
    /// </summary> 
    public sealed class BimPlusAutoMapperWrapper : GarveNor.Mappers.IObjectMapper
    {
        private readonly IMapper mapper;
        private IReferenceDictionary referenceDictionary;
        private readonly IBimPlusToSubsoilResolver subsoilResolver;

        public BimPlusAutoMapperWrapper(IMapper mapper, IReferenceDictionary referenceDictionary,
                                        IBimPlusToSubsoilResolver subsoilResolver)
        {
            this.mapper = mapper.IsNotNull(nameof(mapper));
            this.referenceDictionary = referenceDictionary.IsNotNull(nameof(referenceDictionary));
            this.subsoilResolver = subsoilResolver.IsNotNull(nameof(subsoilResolver));
        }

        public T Map<T>(object obj) where T : class
        {
            return mapper.Map<T>(obj, opt => opt.Items["ReferenceDictionary"] = referenceDictionary);
        }

        public T Map<T>(object obj, Action<IDictionary<string, object>> action) where T : class
        {
            return mapper.Map<T>(obj, opt =>
            {
                action(opt.Items);
                // Set after the caller's action runs, so an action that writes the same key is
                // overwritten and the wrapper's dictionary always wins.
                opt.Items["ReferenceDictionary"] = referenceDictionary;
            });
        }

        public TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
            where TSource : class
            where TDestination : class
        {
            return mapper.Map<TSource, TDestination>(source, destination,
                opt => opt.Items["ReferenceDictionary"] = referenceDictionary);
        }

        public void ClearReferencesMap()
        {
            // Both are cleared together so neither the dictionary nor the subsoil resolver starts
            // a new mapping pass holding state from the previous one.
            referenceDictionary.Reset();
            subsoilResolver.ClearCache();
        }

        public IReferenceDictionary ReferenceDictionary
        {
            get => referenceDictionary;
            // Replacing the dictionary changes which instance later Map calls pass along and which
            // instance ClearReferencesMap resets.
            set => referenceDictionary = value;
        }
    }
}
