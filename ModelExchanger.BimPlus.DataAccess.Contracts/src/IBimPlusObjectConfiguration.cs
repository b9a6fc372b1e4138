/*
 * Configuration for one BIMPLUS object type: its element type Guid, type and topology strings, the
 * ids of its attributes, and metadata for each collection it configures.
 */
namespace ModelExchanger.BimPlus.DataAccess.Contracts
{
    using System;
    using System.Collections.Generic;
    using GarveNor.FluentConfiguration;

    public interface IBimPlusObjectConfiguration : IObjectConfiguration<IBimPlusObjectPropertyConfiguration>
    {
        Guid ElementType();

        string Type();

        string Topology();

        IReadOnlyList<Guid> GetAllAttributesIds();

        IReadOnlyList<CollectionConfigurationMetadata> GetAllConfiguredCollections();
    }
}
