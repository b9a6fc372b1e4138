/*
 * Converts an analysis model into the web viewer format and reads back which web viewer item came
 * from which analysis model object. Conversion maps the structural analysis model to BimPlus
 * objects once, then hands the same array to the scale manager, the id mapper and the format
 * creator, in that order. GetMapping runs the other way, reading each item's stored analysis data
 * model id from its attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.BimPlus.Conversion.Contracts;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Contracts;
using ModelExchanger.BimPlus.WebViewer.Models;
using ModelExchanger.BimPlus.WebViewer.Models.Data;

namespace ModelExchanger.BimPlus.Conversion.Implementation
{
    public sealed class WebViewerExportService
        : IWebViewerExportService
    {
        private readonly IAnalyticalDataModelIdToBimPlusIdMapper admToBimPlusIdMapper;
        private readonly IWebViewerFormatCreator creator;
        private readonly IAnalysisModelMapper mapperWrapper;
        private readonly IBimPlusScaleManager bimPlusScaleManager;

        public WebViewerExportService(IAnalysisModelMapper mapperWrapper
            , IWebViewerFormatCreator creator
            , IAnalyticalDataModelIdToBimPlusIdMapper admToBimPlusIdMapper
            , IBimPlusScaleManager bimPlusScaleManager
            )
        {
            this.admToBimPlusIdMapper = Guard.IsNotNull(admToBimPlusIdMapper, nameof(admToBimPlusIdMapper));
            this.mapperWrapper = Guard.IsNotNull(mapperWrapper, nameof(mapperWrapper));
            this.creator = Guard.IsNotNull(creator, nameof(creator));
            this.bimPlusScaleManager = bimPlusScaleManager;
        }

        public WebViewerAnalysisModelFormat ConvertToWebViewerFormat(AnalysisModel model,
            IReadOnlyDictionary<Guid, Guid> admToBimPlusIdMapping = null,
            IReadOnlyDictionary<Guid, Guid> analyticalToStructuralMapping = null)
        {
            Guard.IsNotNull(model, nameof(model));
            // ToArray makes one materialized set that the three following steps share, so they all
            // see the same object instances.
            var bimPlusObjects = mapperWrapper.MapToBimPlusObjects(model.StructuralAnalysisModel, false).ToArray();
            // Scaling is initialized from the full object set before ids are mapped and the output
            // is created.
            bimPlusScaleManager.Initialize(bimPlusObjects);
            admToBimPlusIdMapper.Map(bimPlusObjects, admToBimPlusIdMapping);
            return creator.Create(bimPlusObjects, analyticalToStructuralMapping);
        }


        public IReadOnlyDictionary<Guid, Guid> GetMapping(IReadOnlyList<ChildObjectData> model)
        {
            Guard.IsNotNull(model, nameof(model));
            // Items whose attributes lack a parseable id are dropped; two items with the same id
            // make ToDictionary throw ArgumentException.
            return model.Select(itemData => ((Guid?)GetAnalysisDataModelId(itemData), itemData.Id))
                .Where(itemData => itemData.Item1.HasValue).ToDictionary(itemData => itemData.Item1.Value, itemData => itemData.Item2);
        }

        private static object GetAnalysisDataModelId(ChildObjectData itemData)
        {
            // Needs an "analysis data model id" entry whose "value" is non-null and whose text
            // parses as a Guid. The caller turns the returned boxed Guid or null into a nullable
            // Guid.
            if (itemData.Attributes.Others.TryGetValue("analysis data model id", out var idAssociation)
                && idAssociation.TryGetValue("value", out var value) && value != null
                && Guid.TryParse(value.ToString(), out var analysisDataModelId)
                )
            {
                return analysisDataModelId;
            }

            return null;
        }
    }
}
