/*
 * Maps one property to BIMPLUS: its content attribute id and obsolete ids, download and upload
 * flags, relation details, a default value, and optional direct access to a BimPlusApiObject
 * property.
 */
namespace ModelExchanger.BimPlus.DataAccess.Contracts
{
    using System;
    using Client.Models;
    using GarveNor.FluentConfiguration;

    public interface IBimPlusObjectPropertyConfiguration : IObjectPropertyConfiguration
    {
        Guid ContentAttributeId { get; }

        Guid[] ObsoleteContentAttributeIds { get; }

        bool Download { get; }

        bool Upload { get; }

        bool IsWebViewerSpecific { get; }

        bool IsRelation { get; }

        string Relationship { get; }

        string LocationAttribute { get; }

        bool IsMappedWithBimPlusApiObjectPropertyValue { get; }

        /// <summary>
        /// Reads this property's value from an API object; SetMappedBimPlusApiObjectPropertyValue
        /// is the matching write.
        /// </summary>
        object GetMappedBimPlusApiObjectPropertyValue(BimPlusApiObject instance);

        void SetMappedBimPlusApiObjectPropertyValue(BimPlusApiObject instance, object value);

        object DefaultValue { get; }
    }
}
