namespace ModelExchanger.BimPlus.Conversion.Contracts
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using ModelExchanger.AnalysisDataModel.Models;
    using ModelExchanger.BimPlus.Client.Models;

    /// <summary>
    /// Service that provides methods for exporting models to BIM+ with revision
    /// </summary>
    public interface IBimPlusExportWithRevisionService
    {
        /// <summary>
        /// Exports a <see cref="AnalysisModel"/> to a BIM+ system.It export it with the given revision
        /// Obsolete since 0.7.0
        /// </summary>
        /// <param name="model">The <see cref="AnalysisModel"/>that should be exported.</param>
        /// <param name="info">The information that will be set to the revision.</param>
        /// <returns>An awaitable task.</returns>
        [Obsolete("Please use ExportAsync(AnalysisModel, BimPlusApiConnectionInfo, RevisionInfo, [CancellationToken]). This will be removed in a future version. Obsolete since 0.7.0")]
        Task Export(AnalysisModel model, BimPlusApiConnectionInfo bimPlusConnectionInfo, RevisionInfo info);

        /// <summary>
        /// Exports a <see cref="AnalysisModel"/> to a BIM+ system.It export it with the given revision info
        /// </summary>
        /// <param name="model">The <see cref="AnalysisModel"/>that should be exported.</param>
        /// <param name="revisionInfo">The information that will be set to the revision.</param>
        /// <returns>An awaitable task.</returns>
        Task ExportAsync(AnalysisModel model, BimPlusApiConnectionInfo bimPlusApiConnectionInfo, RevisionInfo revisionInfo);

        /// <summary>
        /// Exports a <see cref="AnalysisModel"/> to a BIM+ system.It export it with the given revision info.
        /// </summary>
        /// <param name="model">The <see cref="AnalysisModel"/>that should be exported.</param>
        /// <param name="revisionInfo">The information that will be set to the revision.</param>
        /// <param name="cancellationToken"><see cref="CancellationToken"/> which can be used to stop the import</param>
        /// <returns>An awaitable task.</returns>
        Task ExportAsync(AnalysisModel model, BimPlusApiConnectionInfo bimPlusConnectionInfo, RevisionInfo revisionInfo, CancellationToken cancellationToken);
    }
}
