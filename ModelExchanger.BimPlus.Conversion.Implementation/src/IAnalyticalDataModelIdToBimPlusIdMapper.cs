/*
 * Takes BimPlus objects and a Guid-to-Guid dictionary and returns nothing, so any effect shows
 * through the objects.
 */
using System;
using System.Collections.Generic;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.Conversion.Implementation
{
    public interface IAnalyticalDataModelIdToBimPlusIdMapper
    {
        void Map(IReadOnlyList<IBimPlusObject> list, IReadOnlyDictionary<Guid, Guid> admToBimPlusIdMapping);
    }
}
