using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AutoMapper;
using GarveNor.CodeContracts;
using GarveNor.Extensions;

namespace GarveNor.Mappers
{
    /// <summary>
    /// AutoMapper over the profiles found in the given assemblies. Every mapping call carries the
    /// wrapper's reference dictionary, so profiles can resolve objects mapped earlier; resolvers
    /// and converters come from the service provider.
    /// </summary>
    public abstract class AutoMapperWrapperAbstractBase : IAutoMapperWrapper
    {
        /// <summary>
        /// One configuration per wrapper type, built on first use; building it is costly.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, MapperConfiguration> Configurations = new ConcurrentDictionary<Type, MapperConfiguration>();

        private readonly MapperConfiguration configuration;
        private readonly IMapper mapper;
        private IReferenceDictionary referenceDictionary;

        protected AutoMapperWrapperAbstractBase(IServiceProvider serviceProvider, IReferenceDictionary referenceDictionary, Assembly[] profileAssemblies)
        {
            Guard.IsNotNull(serviceProvider, nameof(serviceProvider));
            this.referenceDictionary = Guard.IsNotNull(referenceDictionary, nameof(referenceDictionary));
            Guard.IsNotNull(profileAssemblies, nameof(profileAssemblies));

            configuration = Configurations.GetOrAdd(GetType(), _ => new MapperConfiguration(settings =>
            {
                // AutoMapper 10 cannot close the generic LINQ methods of newer .NET (e.g. MaxFloat)
                // over a source's element type and throws while building the maps, so those are
                // left out of member matching.
                settings.ShouldMapMethod = method => !method.IsSpecialName && !(method.IsGenericMethodDefinition && method.DeclaringType == typeof(Enumerable));
                settings.AddMaps(profileAssemblies);
            }));
            mapper = configuration.CreateMapper(serviceProvider.GetService);
        }

        public T Map<T>(object obj)
        {
            return mapper.Map<T>(obj, options => options.Items[AutoMapperExtensions.ReferenceDictionaryKey] = referenceDictionary);
        }

        /// <summary>
        /// The caller's action runs first, so the wrapper's dictionary always ends up in the items.
        /// </summary>
        public T Map<T>(object obj, Action<IDictionary<string, object>> action)
        {
            return mapper.Map<T>(obj, options =>
            {
                action(options.Items);
                options.Items[AutoMapperExtensions.ReferenceDictionaryKey] = referenceDictionary;
            });
        }

        public TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
        {
            return mapper.Map(source, destination, options => options.Items[AutoMapperExtensions.ReferenceDictionaryKey] = referenceDictionary);
        }

        /// <summary>
        /// True when a map from type t is configured.
        /// </summary>
        public bool IsRegistered(Type t)
        {
            return configuration.GetAllTypeMaps().Any(typeMap => typeMap.SourceType == t);
        }

        public void ClearReferencesMap()
        {
            referenceDictionary.Reset();
            ClearMaps();
        }

        public IReferenceDictionary ReferenceDictionary
        {
            get => referenceDictionary;
            set => referenceDictionary = value;
        }

        /// <summary>
        /// Clears whatever else the wrapper keeps per mapping operation; called by <see cref="ClearReferencesMap"/>.
        /// </summary>
        protected abstract void ClearMaps();
    }
}
