/*
 * Reads solids asynchronously from a collection of API objects for one topology and an optional
 * revision number, returning BimPlusBytePolyeder values keyed by Guid.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ModelExchanger.BimPlus.Client.Models;

namespace ModelExchanger.BimPlus.DataAccess.Implementation
{

    public interface IBimPlusSolidAttributesReader
    {
        Task<IReadOnlyDictionary<Guid, BimPlusBytePolyeder>> ParseSolidsAsync(IReadOnlyCollection<BimPlusApiObject> allObjects,
            Guid topologyId, int? revisionNumber, CancellationToken cancellationToken);
    }
}
