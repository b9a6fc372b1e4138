/*
 * Reads BIMPLUS objects using the given connection info and returns them asynchronously as a
 * read-only list.
 */
namespace ModelExchanger.BimPlus.DataAccess.Contracts
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Client.Models;
    using Models;

    public interface IBimPlusReader
    {
        /// <summary>
        /// Kept for older callers; it takes no cancellation token, so ReadAsync is the form to use.
        /// </summary>
        [System.Obsolete("Obsolete since v1.1.0. Please use ReadAsync(BimPlusApiConnectionInfo, CancellationToken)")]
        Task<IReadOnlyList<IBimPlusObject>> Read(BimPlusApiConnectionInfo bimPlusInfo);

        Task<IReadOnlyList<IBimPlusObject>> ReadAsync(BimPlusApiConnectionInfo bimPlusInfo, CancellationToken cancellationToken);
    }
}
