/*
 * Exports an analysis model to the platform in a fixed sequence. It returns early for an empty
 * model, transforms a non-default local coordinate system to the default one and revalidates, and
 * fills in a missing project offset. It then enforces model validity, maps the model to platform
 * objects and initializes the scale manager. Unless alter upload is requested, it compares the
 * objects against the earlier upload, and finally it hands every prepared object to the writer.
 * The cancellation token is checked between the main steps.
 */
using GarveNor.CodeContracts;
using GarveNor.Events;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.BimPlus.Conversion.Implementation.Comparison;
using ModelExchanger.BimPlus.Conversion.Contracts;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.Client.Models;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ModelExchanger.BimPlus.Conversion.Implementation
{
    public sealed class BimPlusExportService : IBimPlusExportService
    {
        private readonly IBimPlusClient client;
        private readonly IAnalysisModelService analysisModelService;
        private readonly IAnalysisModelLocalCoordinateSystemTransformationService lcsTransformationService;
        private readonly IBimPlusComparisonService comparisonService;
        private readonly IEventService eventService;
        private readonly IAnalysisModelMapper mapper;
        private readonly IBimPlusWriter writer;
        private readonly IBimPlusScaleManager scaleManager;

        public BimPlusExportService(IAnalysisModelMapper mapper, IBimPlusWriter writer,
                                    IBimPlusScaleManager scaleManager, IEventService eventService,
                                    IBimPlusComparisonService comparisonService,
                                    IAnalysisModelLocalCoordinateSystemTransformationService lcsTransformationService,
                                    IAnalysisModelService analysisModelService, IBimPlusClient client)
        {
            this.client = client.IsNotNull(nameof(client));
            this.mapper = mapper.IsNotNull(nameof(mapper));
            this.writer = writer.IsNotNull(nameof(writer));
            this.scaleManager = scaleManager.IsNotNull(nameof(scaleManager));
            this.eventService = eventService.IsNotNull(nameof(eventService));
            this.comparisonService = comparisonService.IsNotNull(nameof(comparisonService));
            this.lcsTransformationService = lcsTransformationService.IsNotNull(nameof(lcsTransformationService));
            this.analysisModelService = analysisModelService.IsNotNull(nameof(analysisModelService));
        }
        /// <summary>
        /// Both shorter overloads end in the three-argument ExportAsync with
        /// CancellationToken.None, so they cannot be cancelled.
        /// </summary>
        public Task Export(AnalysisModel model, BimPlusApiConnectionInfo bimPlusConnectionInfo) => ExportAsync(model,bimPlusConnectionInfo);
        public Task ExportAsync(AnalysisModel model, BimPlusApiConnectionInfo bimPlusApiConnectionInfo)
            => ExportAsync(model, bimPlusApiConnectionInfo, CancellationToken.None);

        public async Task ExportAsync(AnalysisModel model, BimPlusApiConnectionInfo bimPlusApiConnectionInfo,
            CancellationToken cancellationToken)
        {
            eventService.Publish(LogEvent.Info("Starting export to BIM+"));
            model.IsNotNull(nameof(model));
            bimPlusApiConnectionInfo.IsNotNull(nameof(bimPlusApiConnectionInfo));

            // An empty model returns before any transformation, network call or write, and only a
            // warning is logged.
            if (model.Count == 0)
            {
                eventService.Publish(LogEvent.Warn("There were no objects present in the provided model, aborting export."));
                return;
            }
            // Transforming model nodes to BIM+ ZYX system
            if (model.ModelInformation != null)
            {
                if (model.ModelInformation.LocalCoordinateSystem != LocalCoordinateSystem.Default)
                {
                    eventService.Publish(LogEvent.Trace($"Transforming model LCS '{model.ModelInformation.LocalCoordinateSystem}' to ZYX"));
                    // The caller's model itself is transformed and stays in the default system
                    // after export; validation runs right after, before anything is mapped.
                    lcsTransformationService.Transform(model, LocalCoordinateSystem.Default);
                    analysisModelService.ValidateModel(model);
                }
            }
            else
            {
                eventService.Publish(LogEvent.Warn("No local coordinate system information available on model. Assuming ZYX"));
            }
            // An offset already on the connection info is kept. Otherwise it is fetched for the
            // project or set to a new default offset and written back onto the caller's object, so
            // a reused connection info keeps it.
            if (bimPlusApiConnectionInfo.Offset == null)
            {
                if (bimPlusApiConnectionInfo.UseProjectOffset)
                {
                    // Requires ProjectId to hold a value, because reading Value of an empty
                    // nullable throws InvalidOperationException.
                    bimPlusApiConnectionInfo.Offset = await client.GetProjectOffsetAsync(bimPlusApiConnectionInfo.ProjectId.Value, cancellationToken);
                }
                else
                {
                    bimPlusApiConnectionInfo.Offset = new BimPlusApiProjectOffset();
                }
            }
            // Validity is enforced after the transformation, so the model that is checked is the
            // one that gets mapped.
            model.EnforceModelValidity();
            cancellationToken.ThrowIfCancellationRequested();

            eventService.Publish(LogEvent.Trace("Converting IAnalysisObject's to IBimPlusObject's"));
            var preppedModelList = mapper.MapToBimPlusObjects(model, bimPlusApiConnectionInfo.SkipResults).ToList();

            eventService.Publish(LogEvent.Trace("Initializing BimPlusScaleManager"));
            // The scale manager sees the complete prepared list, including appended results,
            // before any comparison or write.
            scaleManager.Initialize(preppedModelList);
            cancellationToken.ThrowIfCancellationRequested();

            // With UseAlterUpload set, no comparison runs and the prepared objects go to the
            // writer without being tagged by the comparison service.
            if(!bimPlusApiConnectionInfo.UseAlterUpload) //we only want to upload the objects, no comparison
            {
               if (!bimPlusApiConnectionInfo.UseFileUpload)
                {
                await comparisonService.CompareAndTagObjectsAsync(model, bimPlusApiConnectionInfo,
                        preppedModelList, cancellationToken).ConfigureAwait(false);

                // All returns true for an empty list, so an export whose mapping produced no
                // objects also stops here; with one changed object among a hundred, the writer
                // still receives all hundred.
                if (preppedModelList.All(x => x.State == BimPlusObjectState.Unchanged))
                {
                    eventService.Publish(LogEvent.Info("There were no changes between the model already uploaded and the model being uploaded. Aborting export."));
                    return;
                }
               }
               else 
               {
                    // The file-upload comparison has no unchanged check afterwards, so the writer
                    // is called even when nothing changed.
                    await comparisonService.CompareAndTagObjectsForFileUploadAsync(model, bimPlusApiConnectionInfo,
                                preppedModelList, cancellationToken).ConfigureAwait(false);
               }  
               cancellationToken.ThrowIfCancellationRequested();
            }            
            await writer.WriteAsync(preppedModelList, bimPlusApiConnectionInfo, cancellationToken).ConfigureAwait(false);
        }
    }
}
