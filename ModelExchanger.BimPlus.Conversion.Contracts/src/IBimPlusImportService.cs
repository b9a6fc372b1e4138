namespace ModelExchanger.BimPlus.Conversion.Contracts
{
    using ModelExchanger.AnalysisDataModel.Enums;
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using ModelExchanger.AnalysisDataModel.Models;
    using ModelExchanger.BimPlus.Client.Models;

    /// <summary>
    /// Service that provides methods for importing models from BIM+
    /// </summary>
    public interface IBimPlusImportService
    {
        /// <summary>
        /// Logs into the bimplus account with <paramref name="info"/>.
        /// Request a revision from the given project with the given information.
        /// Obsolete since v1.1.0. Please use <see cref="ImportAsync(BimPlusApiConnectionInfo, CancellationToken)"/>
        /// </summary>
        /// <param name="info">The information of an project where the model is stored.</param>
        /// <returns>Awaitable <see cref="AnalysisModel"/></returns>
        [Obsolete("Obsolete since v1.1.0. Please use ImportAsync(BimPlusApiConnectionInfo, CancellationToken). This method will be removed in a later version")]
        Task<AnalysisModel> Import(BimPlusApiConnectionInfo info);

        /// <summary>
        /// Logs into the bimplus account with <paramref name="info"/>.
        /// Request a model from the given project with the given information.
        /// </summary>
        /// <param name="info">The information of an project where the model is stored.</param>
        /// <param name="cancellationToken">A token to cancel the pending operation.</param>
        /// <returns>Awaitable <see cref="AnalysisModel"/></returns>
        Task<AnalysisModel> ImportAsync(BimPlusApiConnectionInfo info, CancellationToken cancellationToken);

        /// <summary>
        /// Logs into the bimplus account with <paramref name="info"/>.
        /// Request a model from the given project with the given information.
        /// </summary>
        /// <param name="info">The information of an project where the model is stored.</param>
        /// <param name="validity">Specifies, if a all or any revision of a model object has to have the same
        ///                        value for importing a model object.</param>
        /// <param name="cancellationToken">A token to cancel the pending operation.</param>
        /// <returns>Awaitable <see cref="AnalysisModel"/></returns>
        Task<AnalysisModel> ImportAsync(BimPlusApiConnectionInfo info, AnalysisModelImportValidity validity, CancellationToken cancellationToken);
    }
}
