/*
 * Writes a batch of objects by splitting off information objects, choosing one writer from the
 * connection flags, and then updating replaced-solid mappings. WriteAsync runs these steps in
 * sequence. If a model information object is present, it is exported through the model service
 * first. The remaining objects go to the writer picked from the factory, and the same filtered
 * list reaches the solids manager only after that writer finishes. Write adapts a read-only
 * collection to the list form WriteAsync takes and passes CancellationToken.None.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarveNor.CodeContracts;
using GarveNor.IOC.Patterns;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Implementation.Writers;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Others;

namespace ModelExchanger.BimPlus.DataAccess.Implementation
{
    public sealed class BimPlusWriterStrategy : IBimPlusWriter
    {
        private readonly IBimPlusSolidsManager solidsManager;
        private readonly IBimPlusModelService modelSyncService;
        private readonly IFactoryEnum<WriterStyle, IBimPlusWriter<WriterStyle>> writerFactory;

        public BimPlusWriterStrategy(IFactoryEnum<WriterStyle, IBimPlusWriter<WriterStyle>> writerFactory, IBimPlusModelService modelSyncService, IBimPlusSolidsManager solidsManager)
        {
            this.writerFactory = writerFactory.IsNotNull(nameof(writerFactory));
            this.modelSyncService = modelSyncService.IsNotNull(nameof(modelSyncService));
            this.solidsManager = solidsManager.IsNotNull(nameof(solidsManager));
        }

        public Task Write(IReadOnlyCollection<IBimPlusObject> list, BimPlusApiConnectionInfo bimPlusConnectionInfo)
        {
            return WriteAsync(list.ToArray(), bimPlusConnectionInfo, CancellationToken.None);
        }

        public async Task WriteAsync(IReadOnlyList<IBimPlusObject> list, BimPlusApiConnectionInfo bimPlusApiConnectionInfo, CancellationToken cancellationToken)
        {
            list.IsNotNull(nameof(list));
            bimPlusApiConnectionInfo.IsNotNull(nameof(bimPlusApiConnectionInfo));

            // Information objects are removed before writing, so neither the writer nor the solids
            // manager sees them.
            list = await ProcessInformationObjects(list, bimPlusApiConnectionInfo, cancellationToken).ConfigureAwait(false);

            var writer = DetermineWriterToUse(bimPlusApiConnectionInfo);
            await writer.WriteAsync(list, bimPlusApiConnectionInfo, cancellationToken).ConfigureAwait(false);
            // Runs only after the write completes; if the writer throws, the mapping table is left
            // untouched.
            await solidsManager.ManageAsync(list, bimPlusApiConnectionInfo, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// UseFileUpload takes precedence over UseAlterUpload, which takes precedence over the put
        /// styles; with both flags true the result is still AsyncFile.
        /// </summary>
        private IBimPlusWriter<WriterStyle> DetermineWriterToUse(BimPlusApiConnectionInfo info)
        {
            if (info.UseFileUpload)
            {
                return writerFactory.GetService(WriterStyle.AsyncFile);
            }

            if (info.UseAlterUpload)
            {
                return DetermineAlterWriter(info);
            }

            return DeterminePutWriter(info);
        }

        private IBimPlusWriter<WriterStyle> DetermineAlterWriter(BimPlusApiConnectionInfo info)
        {
            if (info.UseSubtopologies)
            {
                return writerFactory.GetService(WriterStyle.AlterSubTopology);
            }

            return writerFactory.GetService(WriterStyle.Alter);
        }

        /// <summary>
        /// UploadInParallel is checked before UseSubtopologies and always selects a subtopology
        /// style. UploadInChunks only matters when uploading in parallel, so parallel false, chunks
        /// true and subtopologies false gives PutRoot.
        /// </summary>
        private IBimPlusWriter<WriterStyle> DeterminePutWriter(BimPlusApiConnectionInfo info)
        {
            if (info.UploadInParallel)
            {
                if (info.UploadInChunks)
                {
                    return writerFactory.GetService(WriterStyle.PutSubTopologyParallelChunks);
                }

                return writerFactory.GetService(WriterStyle.PutSubTopologyParallel);
            }

            if (info.UseSubtopologies)
            {
                return writerFactory.GetService(WriterStyle.PutSubTopology);
            }

            return writerFactory.GetService(WriterStyle.PutRoot);
        }

        /// <summary>
        /// SingleOrDefault throws if the list holds more than one object of either information
        /// type. The project information object is only removed and sent nowhere, while the model
        /// information object is exported before the main write.
        /// </summary>
        private async Task<IReadOnlyList<IBimPlusObject>> ProcessInformationObjects(IReadOnlyList<IBimPlusObject> list, BimPlusApiConnectionInfo bimPlusApiConnectionInfo, CancellationToken cancellationToken)
        {
            var objects = list.ToList();
            var projectInformation = list.OfType<BimPlusProjectInformation>().SingleOrDefault();
            var modelInformation = list.OfType<BimPlusModelInformation>().SingleOrDefault();
            if (projectInformation != null)
            {
                objects.Remove(projectInformation);
            }

            if (modelInformation != null)
            {
                objects.Remove(modelInformation);
                await modelSyncService.ExportAsync(modelInformation, bimPlusApiConnectionInfo, cancellationToken);
            }

            return objects;
        }
    }
}
