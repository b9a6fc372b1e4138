/*
 * Translates model objects to platform records and back, with each type's configuration saying
 * which properties become content attributes, location entries, relations or collections. Upload
 * looks up the configuration by the object's runtime type. It fills the content and location
 * dictionaries and asks the relationship processor for relations. Download looks up the
 * configuration by the record's element type and creates an instance of the configured type. It
 * then sets mapped, content, location and collection values in that fixed order. An unconfigured
 * type yields null in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Extensions;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;

namespace ModelExchanger.BimPlus.DataAccess.Implementation
{
    /// <summary>
    /// Converts between model objects and platform records, using the per-type configuration for
    /// content attributes, location, relations and collections.
    /// </summary>
    public sealed class BimPlusObjectConverter : IBimPlusObjectConverter
    {
        /// <summary>
        /// Holds the per-type configurations, looked up by CLR type on upload and by element type
        /// on download.
        /// </summary>
        private readonly IBimPlusObjectConfigurator configurator;
        /// <summary>
        /// Used only on upload, and only when the caller does not skip relations.
        /// </summary>
        private readonly IBimPlusObjectRelationshipProcessor relationshipProcessor;

        /// <summary>
        /// Guard.IsNotNull returns its argument, so a null dependency fails here at construction
        /// rather than at the first conversion.
        /// </summary>
        public BimPlusObjectConverter(IBimPlusObjectConfigurator configurator, IBimPlusObjectRelationshipProcessor relationshipProcessor)
        {
            this.configurator = Guard.IsNotNull(configurator, nameof(configurator));
            this.relationshipProcessor = Guard.IsNotNull(relationshipProcessor, nameof(relationshipProcessor));
        }

        /// <summary>
        /// Checks the three ids and the object, finds the configuration for the object's runtime
        /// type and builds the record from it.
        /// </summary>
        public BimPlusApiObject ConvertToBimPlusApiObject(Guid projectId, Guid divisionId, Guid topologyId, IBimPlusObject bimPlusObject, bool skipGeometry, bool skipRelations, BimPlusApiProjectOffset offSet)
        {
            Guard.IsNotEmpty(divisionId, nameof(divisionId));
            Guard.IsNotEmpty(topologyId, nameof(topologyId));
            Guard.IsNotEmpty(projectId, nameof(projectId));
            Guard.IsNotNull(bimPlusObject, nameof(bimPlusObject));
            // The lookup key is the concrete type returned by GetType, not the interface the
            // caller passed the object as.
            var configurationForType = this.configurator.GetConfiguration(bimPlusObject.GetType());
            // A type with no configuration is not an error; the caller gets null and can skip the
            // object.
            if (configurationForType is null)
            {
                return null;
            }

            return this.CreateBimPlusApiObject(bimPlusObject, configurationForType, projectId, divisionId, topologyId, skipRelations);
        }

        private BimPlusApiObject CreateBimPlusApiObject(IBimPlusObject bimPlusObject, IBimPlusObjectConfiguration configuration, Guid projectId, Guid divisionId, Guid topologyId, bool skipRelations)
        {
            // The object's name is written twice, as the record's top-level Name and again in the
            // general attributes; the topology id becomes the parent id.
            var model = new BimPlusApiObject
            {
                Id = bimPlusObject.BimPlusId,
                ElementType = configuration.ElementType(),
                Type = configuration.Type(),
                ParentId = topologyId,
                Name = bimPlusObject.Name,
                Attributes = new BimPlusApiObjectAttributes
                {
                    Element = new BimPlusApiObjectElementAttributes(divisionId, projectId),
                    General = new BimPlusApiObjectGeneralAttributes(bimPlusObject.Name),
                    Content = ProcessConfiguredContentPropertiesForConversionToApiObject(configuration, bimPlusObject),
                    Location = ProcessConfiguredLocationPropertiesForConversionToApiObject(configuration, bimPlusObject)
                }
            };
            // When relations are skipped, Relations stays unset instead of becoming an empty
            // array.
            if (!skipRelations)
            {
                // ToArray runs the relationship sequence once, here, so the record holds a fixed
                // array rather than a lazy query.
                model.Relations = this.relationshipProcessor.ProcessRelationships(bimPlusObject, configuration).ToArray();
            }

            return model;
        }

        /// <summary>
        /// Builds the content dictionary keyed by attribute id. Only properties marked for upload,
        /// with a non-empty id and not web-viewer specific, are written; collections come
        /// afterwards. For example, a property with id G1 and obsolete id G0 gives { G1: value, G0:
        /// null }.
        /// </summary>
        private static IDictionary<Guid, object> ProcessConfiguredContentPropertiesForConversionToApiObject(IBimPlusObjectConfiguration configuration, IBimPlusObject bimPlusObject)
        {
            var dictionary = new Dictionary<Guid, object>();
            // Dictionary.Add throws if two properties share a content attribute id, or if an id is
            // also listed as obsolete on another property.
            foreach (var propertyConfiguration in configuration.Properties.Where(x => x.Upload && x.ContentAttributeId != Guid.Empty && !x.IsWebViewerSpecific))
            {
                // The value is read through the property configuration, so it is whatever the
                // configured getter returns, null included.
                var propertyValue = propertyConfiguration.GetPropertyValue(bimPlusObject);
                dictionary.Add(propertyConfiguration.ContentAttributeId, propertyValue);
                // Obsolete ids are written as explicit nulls so that values stored under old
                // attribute ids are cleared on upload.
                SetObsoleteAttributesToNull(dictionary, propertyConfiguration);
            }

            foreach (var configurationMetadata in configuration.GetAllConfiguredCollections())
            {
                var collectionConfiguration = configurationMetadata.CollectionConfiguration;
                // Collections are only written when they have both an attribute id and a
                // transform; this Add also throws if that id is already used by a property.
                if ((collectionConfiguration.CollectionContentAttributeId != Guid.Empty) && (collectionConfiguration.TransformCollectionToContentAttribute != null))
                {
                    // The transform gets the whole object, not the collection value, and its
                    // result is stored as is under the collection's id.
                    var value = collectionConfiguration.TransformCollectionToContentAttribute(bimPlusObject);
                    dictionary.Add(collectionConfiguration.CollectionContentAttributeId, value);
                }
            }

            return dictionary;
        }

        private static void SetObsoleteAttributesToNull(Dictionary<Guid, object> content, IBimPlusObjectPropertyConfiguration property)
        {
            // With no obsolete ids the method returns at once and adds nothing.
            if (!property.ObsoleteContentAttributeIds.Any())
            {
                return;
            }
            foreach (var ele in property.ObsoleteContentAttributeIds)
            {
                // Add, not the indexer, so an obsolete id that is already a key in the dictionary
                // throws instead of overwriting the value.
                content.Add(ele, null);
            }
        }

        /// <summary>
        /// Builds the location dictionary keyed by attribute name, using the same upload and
        /// web-viewer filter as the content properties.
        /// </summary>
        private static IDictionary<string, object> ProcessConfiguredLocationPropertiesForConversionToApiObject(IBimPlusObjectConfiguration configuration, IBimPlusObject bimPlusObject)
        {
            var dictionary = new Dictionary<string, object>();
            foreach (var propertyConfiguration in configuration.Properties.Where(x => x.Upload && !string.IsNullOrWhiteSpace(x.LocationAttribute) && !x.IsWebViewerSpecific))
            {
                var propertyValue = propertyConfiguration.GetPropertyValue(bimPlusObject);
                // Two properties configured with the same location attribute name make Add throw.
                dictionary.Add(propertyConfiguration.LocationAttribute, propertyValue);
            }

            // Returns null instead of an empty dictionary when no location properties are
            // configured.
            if (dictionary.Count != 0)
            {
                return dictionary;
            }

            return null;
        }

        /// <summary>
        /// Restores a model object from a record. The element type selects the configuration; an
        /// unknown element type yields null rather than an error.
        /// </summary>
        public IBimPlusObject ConvertFromBimPlusApiObject(BimPlusApiObject apiObject)
        {
            Guard.IsNotNull(apiObject, nameof(apiObject));
            Guard.IsNotNull(apiObject.Id, nameof(apiObject.Id));
            Guard.IsNotNull(apiObject.ElementType, nameof(apiObject.ElementType));
            // ElementType was checked for null just above, so reading Value here cannot throw.
            var value = apiObject.ElementType.Value;
            var ourConfForObject = this.configurator.GetConfiguration(value);
            if (ourConfForObject is null)
            {
                return null;
            }

            // The configured type needs a public parameterless constructor, and it must implement
            // IBimPlusObject or the cast throws.
            var bimPlusObject = (IBimPlusObject) Activator.CreateInstance(ourConfForObject.ConfiguredType);
            bimPlusObject.BimPlusId = apiObject.Id;
            bimPlusObject.Name = apiObject.Name;
            // Mapped properties are applied first, so content, location and collection values set
            // later win where they target the same property.
            ProcessConfiguredMappedPropertiesForConversionToBimPlusObject(ourConfForObject, bimPlusObject, apiObject);
            this.ProcessConfiguredPropertiesForConversionToBimPlusObject(ourConfForObject, bimPlusObject, apiObject);
            ProcessConfiguredLocationPropertiesForConversionToBimPlusObject(ourConfForObject, bimPlusObject, apiObject);
            ProcessConfiguredCollectionsForConversionToBimPlusObject(ourConfForObject, bimPlusObject, apiObject);
            return bimPlusObject;
        }

        /// <summary>
        /// Sets plain content properties. Mapped properties are excluded because the mapped pass
        /// has already set them. For example, with id G1, obsolete ids [Ga, Gb] and content holding
        /// only Gb, the property gets Gb's value. If content holds none of the three, it gets the
        /// default.
        /// </summary>
        private void ProcessConfiguredPropertiesForConversionToBimPlusObject(IBimPlusObjectConfiguration configuration, IBimPlusObject bimPlusObject, BimPlusApiObject apiObject)
        {
            foreach (var propertyConfiguration in configuration.Properties.Where(x => x.Download && (x.ContentAttributeId != Guid.Empty) && !x.IsWebViewerSpecific && !x.IsMappedWithBimPlusApiObjectPropertyValue))
            {
                // Content is read without a null check, so any downloaded object with such a
                // property needs non-null Attributes and Content.
                var flag = apiObject.Attributes.Content.ContainsKey(propertyConfiguration.ContentAttributeId);
                if (!flag)
                {
                    var setFromObsoleteAttributes = false;
                    // If several obsolete ids are present, each one is applied in order, so the
                    // last one found is the value that stays.
                    if (propertyConfiguration.ObsoleteContentAttributeIds.Any())
                    {
                        foreach (var obsoleteAttId in propertyConfiguration.ObsoleteContentAttributeIds)
                        {
                            if (apiObject.Attributes.Content.ContainsKey(obsoleteAttId))
                            {
                                propertyConfiguration.SetPropertyValue(bimPlusObject, apiObject.Attributes.Content[obsoleteAttId]);
                                setFromObsoleteAttributes = true;
                            }
                        }
                    }

                    // The default is used only when neither the current id nor any obsolete id is
                    // present; with no default, the property keeps the value from construction.
                    if (propertyConfiguration.DefaultValue != null && !setFromObsoleteAttributes)
                    {
                        propertyConfiguration.SetPropertyValue(bimPlusObject, propertyConfiguration.DefaultValue);
                    }
                    continue;
                }

                // The current id takes priority; obsolete ids are not consulted at all when it is
                // present.
                var propertyValue = apiObject.Attributes.Content[propertyConfiguration.ContentAttributeId];
                propertyConfiguration.SetPropertyValue(bimPlusObject, propertyValue);
            }
        }

        /// <summary>
        /// Sets properties tied to a location attribute, falling back to the plain X, Y and Z
        /// content attributes. For example, a LocationX property with no Location block but content
        /// holding X gets the X value.
        /// </summary>
        private void ProcessConfiguredLocationPropertiesForConversionToBimPlusObject(IBimPlusObjectConfiguration configuration, IBimPlusObject bimPlusObject, BimPlusApiObject apiObject)
        {
            foreach (var propertyConfiguration in configuration.Properties.Where(x => x.Download && !string.IsNullOrWhiteSpace(x.LocationAttribute) && !x.IsWebViewerSpecific))
            {
                // A null Location block is treated like a missing attribute, so every location
                // property goes to the fallback path.
                var flag = apiObject.Attributes.Location != null && apiObject.Attributes.Location.ContainsKey(propertyConfiguration.LocationAttribute);
                object propertyValue;
                if (!flag)
                {
                    // When the location block lacks the attribute, the X, Y or Z content
                    // attributes are used instead; any other missing location attribute throws.
                    if ((propertyConfiguration.LocationAttribute == MapperConstants.LocationX) && apiObject.Attributes.Content.ContainsKey(MapperConstants.X))
                    {
                        propertyValue = apiObject.Attributes.Content[MapperConstants.X];
                    }
                    else if ((propertyConfiguration.LocationAttribute == MapperConstants.LocationY) && apiObject.Attributes.Content.ContainsKey(MapperConstants.Y))
                    {
                        propertyValue = apiObject.Attributes.Content[MapperConstants.Y];
                    }
                    else
                    {
                        if ((propertyConfiguration.LocationAttribute != MapperConstants.LocationZ) || !apiObject.Attributes.Content.ContainsKey(MapperConstants.Z))
                        {
                            // The message embeds the property configuration's ToString output to
                            // identify which property failed.
                            throw new Exception($"{propertyConfiguration} could not determine data to use from downloaded BIM+ data.");
                        }

                        propertyValue = apiObject.Attributes.Content[MapperConstants.Z];
                    }
                }
                else
                {
                    propertyValue = apiObject.Attributes.Location[propertyConfiguration.LocationAttribute];
                }
                // The value is set as found, without conversion; the setter in the property
                // configuration must accept that runtime type.
                propertyConfiguration.SetPropertyValue(bimPlusObject, propertyValue);
            }
        }

        /// <summary>
        /// Sets each configured collection that has a content attribute id, either through its
        /// property configuration or, when none exists, through the object's private IEnumerable
        /// field.
        /// </summary>
        private void ProcessConfiguredCollectionsForConversionToBimPlusObject(IBimPlusObjectConfiguration configuration, IBimPlusObject bimPlusObject, BimPlusApiObject apiObject)
        {
            var configuredCollections = configuration.GetAllConfiguredCollections();
            foreach (var configurationMetadata in configuredCollections)
            {
                // Collections without an id are left untouched, so they keep whatever the
                // constructor gave them.
                if (configurationMetadata.CollectionConfiguration.CollectionContentAttributeId == Guid.Empty)
                {
                    continue;
                }
                var flag = apiObject.Attributes.Content.ContainsKey(configurationMetadata.CollectionConfiguration.CollectionContentAttributeId);
                // A missing collection attribute still sets an empty array, never null, so callers
                // can enumerate the collection.
                if (!flag)
                {
                    if (configurationMetadata.CollectionPropertyConfiguration != null)
                    {
                        // The array's element type comes from the property's declared collection
                        // type, so a property of element type T receives an empty T[].
                        var elementTypeOfCollection = configurationMetadata.CollectionPropertyConfiguration.PropertyType.GetElementTypeOfCollection();
                        var obj = Array.CreateInstance(elementTypeOfCollection, 0);
                        configurationMetadata.CollectionPropertyConfiguration.SetPropertyValue(bimPlusObject, obj);
                        continue;
                    }

                    // Without a collection property, the object's private IEnumerable backing
                    // field is set directly, with the element type taken from the configured type
                    // itself.
                    var fieldInfo = bimPlusObject.GetType().FindPrivateBackingFieldOfIEnumerable();
                    var configuredElementType = configuration.ConfiguredType.GetElementTypeOfCollection();
                    var emptyArray = Array.CreateInstance(configuredElementType, 0);
                    fieldInfo.SetValue(bimPlusObject, emptyArray);
                }
                else
                {
                    var arg = apiObject.Attributes.Content[configurationMetadata.CollectionConfiguration.CollectionContentAttributeId];
                    // The download transform is called without a null check, so a collection whose
                    // attribute is present needs one even if upload never wrote it.
                    var value = configurationMetadata.CollectionConfiguration.TransformCollectionFromContentAttribute(arg);
                    if (configurationMetadata.CollectionPropertyConfiguration != null)
                    {
                        configurationMetadata.CollectionPropertyConfiguration.SetPropertyValue(bimPlusObject, value);
                        continue;
                    }

                    // The transform's result is stored unchanged in the backing field, so it must
                    // be assignable to that field's type or SetValue throws.
                    var backingField = bimPlusObject.GetType().FindPrivateBackingFieldOfIEnumerable();
                    backingField.SetValue(bimPlusObject, value);
                }
            }
        }

        /// <summary>
        /// Sets properties whose value comes from the record itself rather than from its content.
        /// These are filtered only by the download flag, so web-viewer-specific properties are
        /// included here.
        /// </summary>
        private static void ProcessConfiguredMappedPropertiesForConversionToBimPlusObject(IBimPlusObjectConfiguration configuration, IBimPlusObject bimPlusObject, BimPlusApiObject apiObject)
        {
            foreach (var propertyConfiguration in configuration.Properties.Where(x => x.Download && (x.IsMappedWithBimPlusApiObjectPropertyValue)))
            {
                // The property configuration decides which part of the record supplies the value;
                // the converter passes the whole record.
                var mappedBimPlusApiObjectPropertyValue = propertyConfiguration.GetMappedBimPlusApiObjectPropertyValue(apiObject);
                propertyConfiguration.SetPropertyValue(bimPlusObject, mappedBimPlusApiObjectPropertyValue);
            }
        }
    }
}
