/*
 * Describes how a configured collection maps to BIMPLUS: its items' relationship, the content
 * attribute it is stored under, and two converters between the collection and that attribute's
 * value.
 */
namespace ModelExchanger.BimPlus.DataAccess.Contracts
{
    using System;
    using GarveNor.FluentConfiguration;

    public interface IBimPlusObjectCollectionConfiguration : IBimPlusObjectConfiguration, IObjectConfiguration<IBimPlusObjectPropertyConfiguration>
    {
        bool AllCollectionItemsAreRelations { get; }

        string CollectionItemRelationship { get; }

        Guid CollectionContentAttributeId { get; }

        Func<object, object> TransformCollectionToContentAttribute { get; }

        Func<object, object> TransformCollectionFromContentAttribute { get; }
    }
}
