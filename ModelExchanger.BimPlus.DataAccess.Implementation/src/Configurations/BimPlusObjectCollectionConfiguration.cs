/*
 * Collection-level configuration: it marks its own property configurations as collection items and
 * can name one relationship type for every item. It also stores a content attribute id together
 * with two conversion functions between the collection and that attribute's value.
 */
using System;
using System.Linq.Expressions;
using GarveNor.CodeContracts;
using GarveNor.FluentConfiguration;
using ModelExchanger.BimPlus.DataAccess.Contracts;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations
{
    /// <summary>
    /// Passing true to the base makes property configurations on this object start with upload and
    /// download off. Those property configurations also reject attribute, location and API-mapping
    /// settings.
    /// </summary>
    public class BimPlusObjectCollectionConfiguration<T> : BimPlusObjectConfiguration<T>, IBimPlusObjectCollectionConfiguration
        where T : class
    {
        private string collectionItemRelationship;
        private Guid collectionContentAttributeId;
        private Func<object, object> transformationTo;
        private Func<object, object> transformationFrom;

        /// <inheritdoc />
        public BimPlusObjectCollectionConfiguration() : base(isCollectionConfiguration: true)
        {
        }

        /// <summary>
        /// Guard rejects null or whitespace, and any stored value turns
        /// AllCollectionItemsAreRelations to true.
        /// </summary>
        public void HasRelationForAllCollectionItems(string relationshipType)
        {
            collectionItemRelationship = Guard.IsNotNullOrWhiteSpace(relationshipType, nameof(relationshipType));
        }

        public bool AllCollectionItemsAreRelations => !string.IsNullOrWhiteSpace(collectionItemRelationship);

        public string CollectionItemRelationship => collectionItemRelationship;

        public Guid CollectionContentAttributeId => collectionContentAttributeId;

        /// <inheritdoc />
        public Func<object, object> TransformCollectionToContentAttribute => transformationTo;

        /// <inheritdoc />
        public Func<object, object> TransformCollectionFromContentAttribute => transformationFrom;

        /// <summary>
        /// Until this is called the id stays Guid.Empty, which GetAllAttributesIds filters out, and
        /// both transformations stay null.
        /// </summary>
        public BimPlusObjectCollectionConfiguration<T> HasCollectionContentAttributeId(Guid attributeId, Func<object, object> transformationTo, Func<object, object> transformationFrom)
        {
            this.collectionContentAttributeId = attributeId;
            this.transformationTo = transformationTo;
            this.transformationFrom = transformationFrom;
            return this;
        }
    }
}
