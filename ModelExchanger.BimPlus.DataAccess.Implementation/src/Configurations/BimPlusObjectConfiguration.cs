/*
 * Mapping configuration for one model type: it holds the element type Guid, the type string and
 * the topology for TObject. It gathers property configurations through Property and collection
 * configurations through Collection, and reports the content attribute ids they declare. Each
 * property configuration reads back the collection flag set in the constructor to pick its
 * defaults and decide which settings it accepts. BimPlusObjectConfigurator later indexes these
 * objects by their element type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GarveNor.Extensions;
using GarveNor.FluentConfiguration;
using ModelExchanger.BimPlus.DataAccess.Contracts;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations
{
    public class BimPlusObjectConfiguration<TObject> : ObjectConfiguration<IBimPlusObjectPropertyConfiguration>, IBimPlusObjectConfiguration
        where TObject : class
    {
        /// <summary>
        /// Both stay at Guid.Empty and null until ElementType(Guid) and Type(string) are called.
        /// </summary>
        private Guid _elementType;
        private string _type;

        /// <summary>
        /// Grows with every Collection call and is handed out as-is by GetAllConfiguredCollections,
        /// so later additions show up in lists already returned.
        /// </summary>
        private readonly List<CollectionConfigurationMetadata> configuredCollections =
            new List<CollectionConfigurationMetadata>();

        /// <summary>
        /// Default topology drops the first seven characters of the type name; shorter type names
        /// are kept whole.
        /// </summary>
        private string topology = DefaultTopology();

        private static string DefaultTopology()
        {
            var name = typeof(TObject).GetTypeNameWithoutGenerics();
            // For example "BimPlusWall" (11 characters) becomes "Wall"; a name of exactly seven
            // characters gives an empty string.
            return name.Length >= 7 ? name.Substring(7) : name;
        }

        public BimPlusObjectConfiguration() : base(typeof(TObject))
        {
            IsCollectionConfiguration = false;
        }

        public BimPlusObjectConfiguration(bool isCollectionConfiguration) : base(typeof(TObject))
        {
            IsCollectionConfiguration = isCollectionConfiguration;
        }

        public bool IsCollectionConfiguration { get; }

        public void ElementType(Guid guid)
        {
            _elementType = guid;
        }

        public Guid ElementType()
        {
            return _elementType;
        }

        public void Type(string type)
        {
            _type = type;
        }

        public string Type()
        {
            return _type;
        }

        public string Topology()
        {
            return topology;
        }

        public void Topology(string topology)
        {
            this.topology = topology;
        }

        /// <summary>
        /// Reuses an existing configuration when the base's Equals matches the new one, so repeated
        /// calls for the same property return the same instance and their fluent settings
        /// accumulate. Only unmatched configurations are added, which keeps SingleOrDefault from
        /// seeing two matches.
        /// </summary>
        public BimPlusObjectPropertyConfiguration<TObject, TValue, BimPlusObjectConfiguration<TObject>>
            Property<TValue>(Expression<Func<TObject, TValue>> propertyToConfigure)
        {
            var config = new BimPlusObjectPropertyConfiguration<TObject, TValue, BimPlusObjectConfiguration<TObject>>(
                propertyToConfigure, this);

            var configuredProp = (BimPlusObjectPropertyConfiguration<TObject, TValue, BimPlusObjectConfiguration<TObject>>)
                ConfiguredProperties.SingleOrDefault(x => x.Equals(config));

            if (configuredProp is null)
            {
                ConfiguredProperties.Add(config);
                return config;
            }

            return configuredProp;
        }

        /// <summary>
        /// Example: with Name and Id mapped to attribute ids, one property without an id and one
        /// collection with an id, the result has three entries, because Guid.Empty entries are
        /// dropped; duplicates are kept.
        /// </summary>
        public IReadOnlyList<Guid> GetAllAttributesIds()
        {
            return
                Properties.Select(property => property.ContentAttributeId)
                    .Concat(
                        configuredCollections.Select(collection => collection.CollectionConfiguration.CollectionContentAttributeId))
                    .Where(x => x != Guid.Empty)
                    .ToArray();
        }

        /// <summary>
        /// Each call adds a new entry and returns a fresh collection configuration, even for a
        /// collection that is already configured.
        /// </summary>
        public BimPlusObjectCollectionConfiguration<TItem> Collection<TItem>(
            Expression<Func<TObject, IEnumerable<TItem>>> collectionToConfigure) where TItem : class
        {
            var collectionConfiguration = new BimPlusObjectCollectionConfiguration<TItem>();

            // Only a plain member access such as x => x.Items gets a property configuration; any
            // other body is recorded with null in its place.
            if (collectionToConfigure.Body is MemberExpression me)
            {
                var collectionPropertyConfiguration =
                    new BimPlusObjectPropertyConfiguration<TObject, IEnumerable<TItem>, BimPlusObjectConfiguration<TObject>>(collectionToConfigure, this);

                var collMetadata = new CollectionConfigurationMetadata(collectionPropertyConfiguration, collectionConfiguration);
                configuredCollections.Add(collMetadata);
            }
            else
            {
                var collMetadata = new CollectionConfigurationMetadata(null, collectionConfiguration);
                configuredCollections.Add(collMetadata);
            }

            return collectionConfiguration;
        }

        public IReadOnlyList<CollectionConfigurationMetadata> GetAllConfiguredCollections()
        {
            return configuredCollections;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return $"ObjectConfiguration for type '{typeof(TObject).Name}'";
        }
    }
}
