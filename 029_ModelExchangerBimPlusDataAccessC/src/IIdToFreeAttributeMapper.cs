namespace ModelExchanger.BimPlus.DataAccess.Contracts
{
    using System;
    using Client.Models;

    /// <summary>
    /// Resolves platform free attributes by their id.
    /// </summary>
    public interface IIdToFreeAttributeMapper
    {
        BimPlusApiFreeAttribute GetFreeAttributeBy(Guid attributeId);
    }
}
