/*
 * Builds a map from the BimPlusId of each structural proxy element to the structural id that the
 * analysis-to-structural mapping holds for that element's Id. A null mapping gives an empty map.
 * Proxies without a mapping entry, or without a BimPlusId, are left out. For example, a proxy with
 * Id A and BimPlusId B, and a mapping A→S, yields B→S.
 */
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.SourceGeometry
{
    public sealed class SourceGeometryService : ISourceGeometryService
    {
        public IReadOnlyDictionary<Guid, Guid> Create(IReadOnlyList<IBimPlusObject> objects, IReadOnlyDictionary<Guid, Guid> analysisToStructuralMapping)
        {
            if (analysisToStructuralMapping == null)
            {
                return new Dictionary<Guid, Guid>();
            }

            return objects
                .OfType<BimPlusStructuralProxyElement>()
                .Select(item => (item.Id, item.BimPlusId))
                .Select(item =>
                {
                    var found = analysisToStructuralMapping.TryGetValue(item.Id, out var guid);
                    if (!found)
                    {
                        // The pair of nulls marks the element so the Where below drops it.
                        return (default(Guid?), default(Guid?));
                    }

                    // A proxy that is mapped but has a null BimPlusId also ends up with a null key
                    // and is dropped; two proxies sharing a BimPlusId make ToDictionary throw.
                    return (item.BimPlusId, (Guid?)guid);
                })
                .Where(item => item.Item1 != null && item.Item2 != null)
                .ToDictionary(item => item.Item1!.Value, item => item.Item2!.Value);
        }
    }
}
