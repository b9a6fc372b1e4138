/*
 * Exports a model into a newly created division revision. It checks its inputs, enforces model
 * validity, authenticates, creates the revision, records the new revision number on the connection
 * info and then delegates the export itself to the export service with the same token.
 */
using GarveNor.CodeContracts;
using GarveNor.Events;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.BimPlus.Conversion.Contracts;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.Client.Models;
using System.Threading;
using System.Threading.Tasks;

namespace ModelExchanger.BimPlus.Conversion.Implementation
{
    public sealed class BimPlusExportWithRevisionService : IBimPlusExportWithRevisionService
    {
        private readonly IEventService eventService;
        private readonly IBimPlusClient client;
        private readonly IBimPlusExportService exportService;

        public BimPlusExportWithRevisionService(IBimPlusExportService exportService, IBimPlusClient client,
            IEventService eventService)
        {
            this.exportService = exportService.IsNotNull(nameof(exportService));
            this.client = client.IsNotNull(nameof(client));
            this.eventService = eventService.IsNotNull(nameof(eventService));
        }

        /// <summary>
        /// Both shorter overloads end in the four-argument ExportAsync with CancellationToken.None.
        /// </summary>
        public Task Export(AnalysisModel model, BimPlusApiConnectionInfo connectionInfo, RevisionInfo info) => ExportAsync(model, connectionInfo, info);

        public Task ExportAsync(AnalysisModel model, BimPlusApiConnectionInfo bimPlusApiConnectionInfo, RevisionInfo revisionInfo) => ExportAsync(model, bimPlusApiConnectionInfo, revisionInfo, CancellationToken.None);

        public async Task ExportAsync(AnalysisModel model, BimPlusApiConnectionInfo bimPlusConnectionInfo,
            RevisionInfo revisionInfo, CancellationToken cancellationToken)
        {
            model.IsNotNull(nameof(model));
            bimPlusConnectionInfo.IsNotNull(nameof(bimPlusConnectionInfo));
            // A division id is required because the revision is created on that division, and an
            // empty value is rejected before any other work.
            bimPlusConnectionInfo.DivisionId.IsNotNull(nameof(bimPlusConnectionInfo.DivisionId));
            revisionInfo.IsNotNull(nameof(revisionInfo));

            eventService.Publish(LogEvent.Info("Starting export to BIM+ with new revision"));

            // Validity is enforced before authentication, so an invalid model fails without
            // creating a revision on the platform.
            model.EnforceModelValidity();

            await client.AuthenticateAsync(bimPlusConnectionInfo, cancellationToken).ConfigureAwait(false);
            var revision = await client.CreateDivisionRevisionAsync(bimPlusConnectionInfo.DivisionId.Value, revisionInfo.Name, cancellationToken, revisionInfo.Description).ConfigureAwait(false);
            
            //Updating the Revision Number in the connection info as this revision is created when exporting with revision.
            bimPlusConnectionInfo.RevisionNumber = revision.RevisionNumber;

            // The export service receives the connection info carrying the new revision number. If
            // the export returns early, for example for an empty or unchanged model, the revision
            // created above still exists.
            await exportService.ExportAsync(model, bimPlusConnectionInfo, cancellationToken).ConfigureAwait(false);
        }

    }
}
