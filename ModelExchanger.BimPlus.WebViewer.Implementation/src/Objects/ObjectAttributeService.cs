/*
 * Builds the attribute dictionaries sent for an object, the reverse of ChildObjectDataImporter.
 * The "Others" dictionary is keyed by lowercased free-attribute name, and each entry holds the
 * content attribute id and the property value. The "Location" dictionary is keyed by location
 * attribute name and holds only the value. Collection attributes are added to "Others" afterwards,
 * so scalar and collection names share one key space.
 */
#region Using Directives
using System;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.BimPlus.WebViewer.Models.Data;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
#endregion

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Objects
{
    public sealed class ObjectAttributeService : IObjectAttributeService
    {
        private readonly IIdToFreeAttributeMapper mapper;
        public ObjectAttributeService(IIdToFreeAttributeMapper mapper)
        {
            this.mapper = Guard.IsNotNull(mapper, nameof(mapper));
        }

        /// <summary>
        /// Reads each property value once through its configuration and packs the two dictionaries
        /// into an Attributes instance.
        /// </summary>
        public Models.Data.Attributes GetAttributes(IBimPlusObject bimPlusObject, IBimPlusObjectConfiguration objectConfiguration)
        {
            Guard.IsNotNull(bimPlusObject, nameof(bimPlusObject));
            Guard.IsNotNull(objectConfiguration, nameof(objectConfiguration));
            // Takes upload properties bound to a content attribute and drops the Results
            // attribute; ToDictionary throws if two properties map to the same lowercased name.
            var dictOthers = objectConfiguration.Properties
                .Where(x => x.ContentAttributeId != Guid.Empty && x.Upload)
                .Select(p => (p.ContentAttributeId, p.GetPropertyValue(bimPlusObject), mapper.GetFreeAttributeBy(p.ContentAttributeId).Name))
                .Where(p => p.ContentAttributeId != MapperConstants.Results)
                .Select(p => (p.Name.ToLower(), new Dictionary<string, object>
                {
                    ["id"] = p.ContentAttributeId,
                    ["value"] = p.Item2
                }))
                .ToDictionary(p => p.Item1, p => (IReadOnlyDictionary<string, object>)p.Item2);

            // Unlike "Others", this ignores the Upload flag, so every property with a location
            // attribute is written; duplicate location names throw in ToDictionary.
            var dictLocation = objectConfiguration.Properties
                .Where(x => !string.IsNullOrWhiteSpace(x.LocationAttribute))
                .Select(p => (p.LocationAttribute, p.GetPropertyValue(bimPlusObject)))
                .Select(p => (p.LocationAttribute, new Dictionary<string, object>
                {
                    ["value"] = p.Item2
                }))
                .ToDictionary(p => p.Item1, p => (IReadOnlyDictionary<string, object>)p.Item2);

            // Adds collection entries to the same dictionary; an entry whose name equals a scalar
            // attribute's name makes Add throw.
            GetCollectionAttributes(bimPlusObject, objectConfiguration, dictOthers);
            return new Models.Data.Attributes(dictOthers, dictLocation);
        }

        private void GetCollectionAttributes(IBimPlusObject bimPlusObject, IBimPlusObjectConfiguration configuration, IDictionary<string, IReadOnlyDictionary<string, object>> dictionary)
        {
            foreach (var collection in configuration.GetAllConfiguredCollections())
            {
                var collectionConfiguration = collection.CollectionConfiguration;
                // Both an attribute id and a to-attribute transform are required; collections
                // lacking either are not written.
                if (collectionConfiguration.CollectionContentAttributeId != Guid.Empty && collectionConfiguration.TransformCollectionToContentAttribute != null)
                {
                    var value = collectionConfiguration.TransformCollectionToContentAttribute(bimPlusObject);
                    dictionary.Add(mapper.GetFreeAttributeBy(collectionConfiguration.CollectionContentAttributeId).Name.ToLowerInvariant(), new Dictionary<string, object>
                    {
                        ["id"] = collectionConfiguration.CollectionContentAttributeId,
                        ["value"] = value
                    });
                }
            }
        }
    }
}
