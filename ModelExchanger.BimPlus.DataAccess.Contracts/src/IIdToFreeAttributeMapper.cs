namespace ModelExchanger.BimPlus.DataAccess.Contracts
{
    using System;
    using System.Collections.Generic;
    using Client.Models;

    /// <summary>
    /// Resolves platform free attributes by their id.
    /// </summary>
    public interface IIdToFreeAttributeMapper
    {
        BimPlusApiFreeAttribute GetFreeAttributeBy(Guid attributeId);

        /// <summary>
        /// Every free attribute the mapper holds.
        /// </summary>
        IReadOnlyCollection<BimPlusApiFreeAttribute> GetFreeAttributes();
    }
}
