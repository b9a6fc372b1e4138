/*
 * Declares one asynchronous operation that handles solids for a list of model objects over a given
 * API connection.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ModelExchanger.BimPlus.Client.Models;

namespace ModelExchanger.BimPlus.DataAccess.Implementation
{
    public interface IBimPlusSolidsManager
    {
        Task ManageAsync(IReadOnlyList<Models.IBimPlusObject> list, BimPlusApiConnectionInfo connectionInfo,
            CancellationToken cancellationToken);
    }
}
