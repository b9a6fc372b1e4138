/*
 * Declares an asynchronous update that fills a list of model objects with IDs from BimPlus for one
 * topology, and it can be cancelled.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Ids
{
    public interface IBimPlusIdentificationService
    {
        Task UpdateObjectsWithIdsFromBimPlusAsync(Guid topologyId,
            IReadOnlyList<IBimPlusObject> bimPlusObjects, CancellationToken cancellationToken);
    }
}
