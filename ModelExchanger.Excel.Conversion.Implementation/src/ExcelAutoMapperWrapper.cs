/*
 * Wraps a lazily created AutoMapper mapper so that every Map call puts the current reference
 * dictionary into the mapping options under the "ReferenceDictionary" key, where converters and
 * resolvers can read it. The dictionary can be swapped through the ReferenceDictionary property.
 * ClearReferencesMap resets whichever dictionary is current and also clears the subsoil resolver's
 * cache.
 */
using System;
using System.Collections.Generic;
using AutoMapper;

using GarveNor.CodeContracts;
using GarveNor.Mappers;

using ModelExchanger.Excel.Conversion.Contracts;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers;

namespace ModelExchanger.Excel.Conversion.Implementation
{
    public sealed class ExcelAutoMapperWrapper : IExcelAutoMapperWrapper, IObjectMapper
    {
        /// <summary>
        /// The mapper is only created on the first Map call, when Lazy.Value is read.
        /// </summary>
        private readonly Lazy<IMapper> mapper;
        private IReferenceDictionary referenceDictionary;
        private readonly IExcelToSubsoilResolver subsoilResolver;

        #region Constructors

        public ExcelAutoMapperWrapper(
            IReferenceDictionary referenceDictionary,
            IExcelToSubsoilResolver subsoilResolver,
            Lazy<IMapper> mapper)
        {
            this.mapper = mapper;
            var dict = Guard.IsNotNull(referenceDictionary, nameof(referenceDictionary));

            this.referenceDictionary = dict;
            this.subsoilResolver = Guard.IsNotNull(subsoilResolver, nameof(subsoilResolver));
        }

        #endregion


        public T Map<T>(object obj) where T : class
        {
            return mapper.Value.Map<T>(obj, opt => opt.Items["ReferenceDictionary"] = referenceDictionary);
        }

        public T Map<T>(object obj, Action<IDictionary<string, object>> action) where T : class
        {
            return mapper.Value.Map<T>(obj, opt =>
            {
                action(opt.Items);
                // This is set after the caller's action runs, so if the action writes its own
                // "ReferenceDictionary" entry, this instance's dictionary replaces it.
                opt.Items["ReferenceDictionary"] = referenceDictionary;
            });
        }

        public TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
            where TSource : class
            where TDestination : class
        {
            // Maps onto an existing destination object and adds the same reference dictionary
            // entry as the other overloads.
            return mapper.Value.Map<TSource, TDestination>(source, destination,
                opt => { opt.Items["ReferenceDictionary"] = referenceDictionary; });
        }

        public bool IsRegisteredEnum(Type t)
        {
            return true;
        }

        public IReferenceDictionary ReferenceDictionary
        {
            get { return referenceDictionary; }
            set { referenceDictionary = value; }
        }

        public void ClearReferencesMap()
        {
            // Resets the dictionary that the property last set, and then clears the subsoil
            // resolver cache.
            referenceDictionary.Reset();
            subsoilResolver.ClearCache();
        }
    }
}
