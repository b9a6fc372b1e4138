/*
 * Imports a model from the platform. It reads all platform objects, converts their results for
 * import, then builds an analysis model type by type in the order of the configurator's type
 * dependency queue, mapping each group with the object mapper and adding it to the model before
 * the next group. The finished model is checked for validity only when the caller asks for an
 * exception on an invalid model, which is the setting the shorter overloads use.
 */
using AutoMapper.Execution;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.BimPlus.Conversion.Contracts;
using ModelExchanger.BimPlus.Conversion.Implementation.Results;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Results;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ModelExchanger.BimPlus.Conversion.Implementation
{
    public sealed class BimPlusImportService : IBimPlusImportService
    {
        private readonly IBimPlusObjectConfigurator configurator;
        private readonly IAnalysisModelService modelService;
        private readonly IBimPlusReader reader;
        private readonly IObjectMapper mapper;
        private readonly IBimPlusResultsConversionService resultConversionService;

        public BimPlusImportService(IObjectMapper mapper, IBimPlusReader reader, IAnalysisModelService modelService, IBimPlusObjectConfigurator objectConfigurator,
                                    IBimPlusResultsConversionService resultConversionService)
        {
            this.mapper = mapper.IsNotNull(nameof(mapper));
            this.reader = reader.IsNotNull(nameof(reader));
            this.modelService = modelService.IsNotNull(nameof(modelService));
            configurator = objectConfigurator.IsNotNull(nameof(objectConfigurator));            
            this.resultConversionService = resultConversionService.IsNotNull(nameof(resultConversionService));
        }
        /// <summary>
        /// Import and the two-argument overload both use ThrowExceptionForInvalidModel, and Import
        /// also passes CancellationToken.None.
        /// </summary>
        public Task<AnalysisModel> Import(BimPlusApiConnectionInfo info) => ImportAsync(info, CancellationToken.None);

        public Task<AnalysisModel> ImportAsync(BimPlusApiConnectionInfo info, CancellationToken cancellationToken)
          => ImportAsync(info, AnalysisModelImportValidity.ThrowExceptionForInvalidModel, cancellationToken);

        public async Task<AnalysisModel> ImportAsync(BimPlusApiConnectionInfo info,
            AnalysisModelImportValidity validity,
            CancellationToken cancellationToken)
        {
            info.IsNotNull(nameof(info));
            IReadOnlyCollection<IBimPlusObject> retrievedModelList = await reader.ReadAsync(info, cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            // The converted list replaces the list that was read, so the type loop below sees the
            // converted result objects rather than the raw ones.
            retrievedModelList = resultConversionService.ConvertResults(retrievedModelList.ToList(), BimPlusResultsConversionFor.Import);
            cancellationToken.ThrowIfCancellationRequested();

            var analysisModel = new AnalysisModel();
            var typeDependencyTree = configurator.GetTypeDependencyTree();
            // The loop empties the queue it is given. An object matching no queued type is never
            // mapped and is left out of the model, while an object matching several types is
            // mapped once per match.
            while (typeDependencyTree.Count > 0)
            {
                var type = typeDependencyTree.Dequeue();
                var convertableObjs = retrievedModelList.Where(x => type.IsInstanceOfType(x)).ToArray();
                // Each group is mapped as one array and added before later types are processed, so
                // objects of earlier queued types are already in the model when later ones arrive.
                var analysisConvertedObjs = mapper.Map<IAnalysisObject[]>(convertableObjs);

                modelService.AddItemsToModel(analysisModel, analysisConvertedObjs, null);
                cancellationToken.ThrowIfCancellationRequested();
            }
            if (validity == AnalysisModelImportValidity.ThrowExceptionForInvalidModel)
            {
                // With any other validity value, the model is returned without this check.
                analysisModel.EnforceModelValidity();
            }
            return analysisModel;
        }
    }
}
