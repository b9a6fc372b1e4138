/*
 * Copies platform ids onto platform objects by looking up each object's Id in an optional mapping.
 * Objects without an entry keep their BimPlusId, a null mapping leaves the whole list untouched,
 * and a null list fails the contract check.
 */
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using System;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Conversion.Implementation
{
    public sealed class AnalyticalDataModelIdToBimPlusIdMapper : IAnalyticalDataModelIdToBimPlusIdMapper
    {
        public void Map(IReadOnlyList<IBimPlusObject> list, IReadOnlyDictionary<Guid, Guid> admToBimPlusIdMapping)
        {
            list.IsNotNull(nameof(list));
            if (admToBimPlusIdMapping != null)
            {
                foreach (var item in list)
                {
                    if (admToBimPlusIdMapping.TryGetValue(item.Id, out Guid bimPlusId))
                    {
                        item.BimPlusId = bimPlusId;
                    }
                }
            }
        }
    }
}
