/*
 * Pairs a configured collection with the configuration of the property that holds it, as the items
 * returned by IBimPlusObjectConfiguration.GetAllConfiguredCollections.
 */
namespace ModelExchanger.BimPlus.DataAccess.Contracts
{
    using GarveNor.CodeContracts;

    public sealed class CollectionConfigurationMetadata
    {
        public CollectionConfigurationMetadata(IBimPlusObjectPropertyConfiguration collectionPropertyConfiguration, IBimPlusObjectCollectionConfiguration collectionConfiguration)
        {
            // The property configuration is stored unchecked and may be null; only the collection
            // configuration goes through Guard.IsNotNull.
            this.CollectionPropertyConfiguration = collectionPropertyConfiguration;
            this.CollectionConfiguration = Guard.IsNotNull(collectionConfiguration, nameof(collectionConfiguration));
        }

        public IBimPlusObjectCollectionConfiguration CollectionConfiguration { get; }

        public IBimPlusObjectPropertyConfiguration CollectionPropertyConfiguration { get; }
    }
}
