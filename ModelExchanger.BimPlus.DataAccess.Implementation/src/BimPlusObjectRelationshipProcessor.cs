/*
 * Collects the BimPlus relations of an object from its configuration. Configured relation
 * properties give one relation each. Configured collections are walked recursively: items are
 * either relations themselves or objects whose own properties and collections are searched. Every
 * relation, however deep it was found, gets the root object's Id as parent. The combined list is
 * de-duplicated and then numbered from 1 in final order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.DataAccess.Implementation
{
    public sealed class BimPlusObjectRelationshipProcessor : IBimPlusObjectRelationshipProcessor
    {
        public IEnumerable<BimPlusApiRelation> ProcessRelationships(IBimPlusObject bimPlusObject, IBimPlusObjectConfiguration bimPlusObjectConfiguration)
        {
            Guard.IsNotNull(bimPlusObject, nameof(bimPlusObject));
            Guard.IsNotNull(bimPlusObjectConfiguration, nameof(bimPlusObjectConfiguration));

            var result = new List<BimPlusApiRelation>();
            // Properties marked as web-viewer specific are left out here and at every nested
            // level.
            result.AddRange(ProcessRelationshipsFromProperties(
                bimPlusObjectConfiguration.Properties
                    .Where(property => !property.IsWebViewerSpecific).ToArray(),
                bimPlusObject,
                bimPlusObject.Id));
            result.AddRange(ProcessRelationshipsFromCollections(
                bimPlusObjectConfiguration.GetAllConfiguredCollections(),
                bimPlusObject,
                bimPlusObject.Id));
            // De-duplication uses BimPlusApiRelation's own equality. It runs before numbering, so
            // the order numbers stay gapless.
            result = result.Distinct().ToList();
            UpdateOrderNumbers(result);
            return result;
        }

        private IEnumerable<BimPlusApiRelation> ProcessRelationshipsFromProperties(IReadOnlyList<IBimPlusObjectPropertyConfiguration> configuredProperties,
                                                                                   object objectContainingProperty, System.Guid rootId)
        {
            var result = new List<BimPlusApiRelation>();
            foreach (var property in configuredProperties)
            {
                // Only properties configured as relations count, and a null value produces no
                // relation instead of an error.
                if (property.IsRelation)
                {
                    var value = property.GetPropertyValue(objectContainingProperty);
                    if (value != null)
                    {
                        result.Add(CreateRelationship(value, rootId, property.Relationship));
                    }
                }
            }
            return result;
        }

        private IEnumerable<BimPlusApiRelation> ProcessRelationshipsFromCollections(IReadOnlyList<CollectionConfigurationMetadata> configuredCollections,
                                                                                    object objectContainingCollection, System.Guid rootId)
        {
            var result = new List<BimPlusApiRelation>();
            foreach (var collection in configuredCollections)
            {
                IEnumerable collectionItems;
                // Without a collection property, the object itself is treated as the collection; a
                // non-enumerable object makes the cast throw.
                if (collection.CollectionPropertyConfiguration == null)
                {
                    collectionItems = (IEnumerable)objectContainingCollection;
                }
                else
                {
                    collectionItems = (IEnumerable)collection.CollectionPropertyConfiguration.GetPropertyValue(objectContainingCollection);
                }
                // A missing collection is an error here, while a missing relation property value
                // is skipped.
                if (collectionItems == null)
                {
                    throw new Exception("Failed to retrieve collection items for relationship processing");
                }

                result.AddRange(ProcessRelationshipsFromCollection(
                    collectionItems, collection.CollectionConfiguration, rootId));
            }
            return result;
        }

        private IEnumerable<BimPlusApiRelation> ProcessRelationshipsFromCollection(IEnumerable collectionItems,
            IBimPlusObjectCollectionConfiguration collectionConfiguration, System.Guid rootId)
        {
            var result = new List<BimPlusApiRelation>();
            foreach (var item in collectionItems)
            {
                // Non-relation items are searched through their own configured properties and
                // collections, passing the same root Id. So nested finds still point to the
                // top-level object.
                if (collectionConfiguration.AllCollectionItemsAreRelations)
                {
                    result.Add(CreateRelationship(item, rootId,
                        collectionConfiguration.CollectionItemRelationship));
                }
                else
                {
                    result.AddRange(ProcessRelationshipsFromProperties(
                        collectionConfiguration.Properties.Where(property => !property.IsWebViewerSpecific).ToArray(),
                        item, rootId));
                    result.AddRange(ProcessRelationshipsFromCollections(
                        collectionConfiguration.GetAllConfiguredCollections(), item, rootId));
                }
            }
            return result;
        }

        private BimPlusApiRelation CreateRelationship(object relation, System.Guid parentId, string relationType)
        {
            // The relation object must carry an Id and Name, the parent must be a non-empty Guid,
            // and the type must be non-blank; any failure throws.
            Guard.IsNotNull(relation, nameof(relation));
            Guard.IsOfType<IHasIdName>(relation, nameof(relation));
            Guard.IsNotEmpty(parentId, nameof(parentId));
            Guard.IsNotNullOrWhiteSpace(relationType, nameof(relationType));
            
            var typedRelation = (IHasIdName)relation;
            return new BimPlusApiRelation
            {
                Type = relationType,
                ParentId = parentId,
                Attributes = new BimPlusApiRelationAttributes
                {
                    General = new BimPlusApiObjectGeneralAttributes(typedRelation.Name),
                    Connections = new ComparableDictionary<string, object>
                    {
                        {DetermineConnectionTypeBasedOnRelationshipType(relationType), typedRelation.Id}
                    }
                }
            };
        }

        private string DetermineConnectionTypeBasedOnRelationshipType(string relationshipType)
        {
            // Only these five relationship types are supported; any other configured type fails
            // the whole call with NotImplementedException. For example,
            // "RelConnectsWithEccentricity" maps to "connection-node".
            switch (relationshipType)
            {
                case "RelConnectsElements":
                    return "connection-relatedelement";
                case "RelConnectsStructuralMember":
                case "RelConnectsWithEccentricity":
                    return "connection-node";
                case "RelConnectsStructuralActivity":
                    return "connection-element";
                case "RelAssignsToGroup":
                    return "connection-group";
                default:
                    throw new NotImplementedException(
                        $"The requested relationship type '{relationshipType}' does not have a corresponding connection type.");
            }
        }

        private void UpdateOrderNumbers(IEnumerable<BimPlusApiRelation> relations)
        {
            // Numbers are written into the relation objects in place, so the first relation in the
            // list gets 1.
            var counter = 1;
            foreach (var relation in relations)
            {
                relation.Attributes.General.OrderNumber = counter++;
            }
        }
    }
}
