namespace ModelExchanger.BimPlus.DataAccess.Contracts
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Client.Models;
    using Models;

    /// <summary>
    /// Writes objects to the platform.
    /// </summary>
    public interface IBimPlusWriter
    {
        /// <summary>Writes the specified list of IBimPlusObject into BIMPLUS® </summary>
        /// <param name="list">The list of Bim plus objects.</param>
        /// <param name="bimPlusConnectionInfo">The Bim plus connection information.</param>
        [System.Obsolete("Please use WriteAsync(IReadOnlyList<IBimPlusObject>, BimPlusApiConnectionInfo, CancellationToken). This will be removed in a future version. Obsolete since 0.7.0")]
        Task Write(IReadOnlyCollection<IBimPlusObject> list, BimPlusApiConnectionInfo bimPlusConnectionInfo);

        /// <summary>Writes the specified list of IBimPlusObject into BIMPLUS® </summary>
        /// <param name="list">The list of Bim plus objects.</param>
        /// <param name="bimPlusApiConnectionInfo">The Bim plus connection information.</param>
        /// <param name="cancellationToken">The cancellationToken.</param>
        Task WriteAsync(IReadOnlyList<IBimPlusObject> list, BimPlusApiConnectionInfo bimPlusApiConnectionInfo, CancellationToken cancellationToken);
    }
}
