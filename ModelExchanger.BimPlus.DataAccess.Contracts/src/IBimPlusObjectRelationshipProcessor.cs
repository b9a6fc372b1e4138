/*
 * Turns one object and its configuration into the BIMPLUS relations it takes part in, as
 * BimPlusApiRelation items.
 */
namespace ModelExchanger.BimPlus.DataAccess.Contracts
{
    using System.Collections.Generic;
    using Client.Models;
    using Models;

    public interface IBimPlusObjectRelationshipProcessor
    {
        IEnumerable<BimPlusApiRelation> ProcessRelationships(IBimPlusObject bimPlusObject, IBimPlusObjectConfiguration bimPlusObjectConfiguration);
    }
}
