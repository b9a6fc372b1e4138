namespace ModelExchanger.BimPlus.Conversion.Contracts
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using ModelExchanger.AnalysisDataModel.Models;
    using ModelExchanger.BimPlus.Client.Models;

    /// <summary>
    /// Service that provides methods for exporting models to BIM+
    /// </summary>
    public interface IBimPlusExportService
    {
        /// <summary>
        /// Logs into the bimplus account which should be used for the export.
        /// Exports a <see cref="AnalysisModel"/> to a BIM+ system.It export it without any revision
        /// Obsolete since 0.7.0
        /// </summary>
        /// <param name="model">The <see cref="AnalysisModel"/>that should be exported.</param>
        /// <param name="bimPlusConnectionInfo"><see cref="BimPlusApiConnectionInfo"/> which contains all information to connect to the BIM+ server</param>
        /// <returns>An awaitable task.</returns>
        [Obsolete("Please use ExportAsync(AnalysisModel, BimPlusApiConnectionInfo, [CancellationToken]). This will be removed in a future version. Obsolete since 0.7.0")]
        Task Export(AnalysisModel model, BimPlusApiConnectionInfo bimPlusConnectionInfo);

        /// <summary>
        /// Exports a <see cref="AnalysisModel"/> to a BIM+ system.It export it without any revision
        /// </summary>
        /// <param name="model">The <see cref="AnalysisModel"/>that should be exported.</param>
        /// <param name="bimPlusApiConnectionInfo"><see cref="BimPlusApiConnectionInfo"/> which contains all information to connect to the BIM+ server</param>
        /// <returns>An awaitable task.</returns>
        Task ExportAsync(AnalysisModel model, BimPlusApiConnectionInfo bimPlusApiConnectionInfo);

        /// <summary>
        /// Exports a <see cref="AnalysisModel"/> to a BIM+ system.It export it without any revision
        /// </summary>
        /// <param name="model">The <see cref="AnalysisModel"/>that should be exported.</param>
        /// <param name="bimPlusConnectionInfo"><see cref="BimPlusApiConnectionInfo"/> which contains all information to connect to the BIM+ server</param>
        /// <param name="cancellationToken"><see cref="CancellationToken"/> which can be used to stop the import</param>
        /// <returns>An awaitable task.</returns>
        Task ExportAsync(AnalysisModel model, BimPlusApiConnectionInfo bimPlusConnectionInfo, CancellationToken cancellationToken);
    }
}
