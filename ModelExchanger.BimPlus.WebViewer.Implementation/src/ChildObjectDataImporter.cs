/*
 * Turns one downloaded child record into a typed object. It looks up the configuration for the
 * record's element type and creates an instance of the configured type through reflection. Scalar
 * properties are then filled from the record's "Others" attributes and its "Location" attributes,
 * and configured collections are filled last. "Others" entries are matched by the lowercased name
 * of the free attribute that the mapper returns for a property's content attribute id. When a
 * collection attribute is absent, the collection gets an empty array instead of being left unset.
 */
#region Using Directives
using System;
using System.Linq;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Models.Data;
using GarveNor.CodeContracts;
using GarveNor.Extensions;
#endregion

namespace ModelExchanger.BimPlus.WebViewer.Implementation
{
    public sealed class ChildObjectDataImporter : IChildObjectDataImporter
    {
        /// <summary>
        /// Resolves the configuration (type, properties, collections) for a child's element type.
        /// </summary>
        private readonly IBimPlusObjectConfigurator configurator = default;
        /// <summary>
        /// Turns content attribute ids into free attributes, whose names are the lookup keys in the
        /// record's attribute dictionaries.
        /// </summary>
        private readonly IIdToFreeAttributeMapper attributeIdMapper = default;
        public ChildObjectDataImporter(IBimPlusObjectConfigurator configurator, IIdToFreeAttributeMapper attributeIdMapper)
        {
            this.configurator = Guard.IsNotNull(configurator, nameof(configurator));
            this.attributeIdMapper = Guard.IsNotNull(attributeIdMapper, nameof(attributeIdMapper));
        }

        public IBimPlusObject Import(ChildObjectData child)
        {
            Guard.IsNotNull(child, nameof(child));
            // The configuration is looked up by the record's element type, so the created
            // instance's type is whatever the configurator binds to that element type.
            var configuration = configurator.GetConfiguration(child.ElementTyp);
            // CreateInstance needs a public parameterless constructor, and the cast throws if the
            // configured type does not implement IBimPlusObject.
            var bimPlusObject = (IBimPlusObject)System.Activator.CreateInstance(configuration.ConfiguredType);
            bimPlusObject.BimPlusId = child.Id;

            // Only properties marked for download that are bound to a real content attribute are
            // read from "Others"; properties with an empty id are skipped here.
            var importFromAttributes = configuration.Properties
                .Where(x => x.Download && x.ContentAttributeId != Guid.Empty);
            foreach (var property in importFromAttributes)
            {
                var id = attributeIdMapper.GetFreeAttributeBy(property.ContentAttributeId);
                // Keys are lowercased because ObjectAttributeService writes them lowercased; a
                // property whose attribute name has no key is left at its default value.
                var attributeKey = id.Name.ToLowerInvariant();
                if (child.Attributes.Others.TryGetValue(attributeKey, out var dict))
                {
                    // An entry without "id" is accepted on its name alone; one with an "id" must
                    // equal the property's content attribute id, and Guid.Parse throws if that id
                    // is not a valid Guid text.
                    if (!dict.ContainsKey("id") ||
                        Guid.Parse(dict["id"].ToString()) == property.ContentAttributeId)
                    {
                        // Throws KeyNotFoundException if the matched entry has no "value" key.
                        var value = dict["value"];
                        property.SetPropertyValue(bimPlusObject, value);
                    }
                }
            }

            var importFromLocation = configuration.Properties
                .Where(x => x.Download && !string.IsNullOrWhiteSpace(x.LocationAttribute));
            foreach (var property in importFromLocation)
            {
                // Location keys are used exactly as configured, without lowercasing, and the
                // entry's "value" is required as above.
                if (child.Attributes.Location.TryGetValue(property.LocationAttribute, out var dict))
                {
                    var value = dict["value"];
                    property.SetPropertyValue(bimPlusObject, value);
                }
            }
            // Runs after the scalar properties, so collection values are set last.
            ImportCollections(child, configuration, bimPlusObject);
            return bimPlusObject;
        }

        /// <summary>
        /// For each configured collection with a content attribute id, it either writes the
        /// transformed attribute value or an empty array. The target is the collection property
        /// when one is configured, otherwise the type's private IEnumerable backing field.
        /// </summary>
        private void ImportCollections(ChildObjectData child, IBimPlusObjectConfiguration configuration, IBimPlusObject bimPlusObject)
        {
            foreach (var collection in configuration.GetAllConfiguredCollections())
            {
                // Collections without a content attribute id are skipped and keep whatever the
                // constructor gave them.
                if (collection.CollectionConfiguration.CollectionContentAttributeId != Guid.Empty)
                {
                    var id = attributeIdMapper.GetFreeAttributeBy(collection.CollectionConfiguration.CollectionContentAttributeId);
                    var attributeKey = id.Name.ToLowerInvariant();
                    var found = child.Attributes.Others.TryGetValue(attributeKey, out var dict);
                    if (!found)
                    {
                        if (collection.CollectionPropertyConfiguration != null)
                        {
                            // The empty array's element type comes from the property type, so the
                            // assignment matches the property's collection type.
                            var collectionType = collection.CollectionPropertyConfiguration.PropertyType.GetElementTypeOfCollection();
                            var emptyArray = Array.CreateInstance(collectionType, 0);
                            collection.CollectionPropertyConfiguration.SetPropertyValue(bimPlusObject, emptyArray);
                        }
                        else
                        {
                            // Without a property configuration the value goes to a backing field
                            // found on the runtime type, and the element type is taken from the
                            // configured type itself.
                            var field = bimPlusObject.GetType().FindPrivateBackingFieldOfIEnumerable();
                            var collectionType = configuration.ConfiguredType.GetElementTypeOfCollection();
                            var emptyArray = Array.CreateInstance(collectionType, 0);
                            field.SetValue(bimPlusObject, emptyArray);
                        }
                    }
                    else
                    {
                        //Hier wird versucht die ContentAttribute InType in Array zu convertieren
                        var value = dict["value"];
                        // The configuration's transform turns the raw attribute value into the
                        // collection value that is written below.
                        var transformed = collection.CollectionConfiguration.TransformCollectionFromContentAttribute(value);
                        if (collection.CollectionPropertyConfiguration != null)
                        {
                            collection.CollectionPropertyConfiguration.SetPropertyValue(bimPlusObject, transformed);
                        }
                        else
                        {
                            var field = bimPlusObject.GetType().FindPrivateBackingFieldOfIEnumerable();
                            field.SetValue(bimPlusObject, transformed);
                        }
                    }
                }
            }
        }
    }
}
