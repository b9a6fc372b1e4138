namespace ModelExchanger.BimPlus.DataAccess.Contracts
{
    using System.Threading;
    using System.Threading.Tasks;
    using Client.Models;
    using Models.Others;

    /// <summary>
    /// Exports a whole model to the platform, using the supplied connection info.
    /// </summary>
    public interface IBimPlusModelService
    {
        /// <summary>Exports the model.</summary>
        /// <param name="model">The model to export.</param>
        /// <param name="info">Info for the BIMPLUS® Api.</param>
        /// <param name="cancellationToken">The cancellationToken.</param>
        Task ExportAsync(BimPlusModelInformation model, BimPlusApiConnectionInfo info, CancellationToken cancellationToken);
    }
}
