/*
 * Looks up free attribute definitions from the mapper's dictionary, keyed by attribute Guid,
 * either one by id or all at once.
 */
using System;
using System.Collections.Generic;
using GarveNor.Exceptions;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Contracts;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations
{
    public sealed partial class IdToFreeAttributeMapper : IIdToFreeAttributeMapper
    {
        /// <summary>
        /// An unknown id throws ModelExchangerException instead of returning null, so callers get
        /// an attribute or an exception.
        /// </summary>
        public BimPlusApiFreeAttribute GetFreeAttributeBy(Guid attributeId)
        {
            if (!dictionary.TryGetValue(attributeId, out var attribute))
                throw new ModelExchangerException($"Attribute with id {attributeId} not found defined in the IdToFreeAttributeMapper");
            return attribute;
        }

        public IReadOnlyCollection<BimPlusApiFreeAttribute> GetFreeAttributes() => dictionary.Values;

    }


}
