/*
 * Builds an AnalysisModel from web viewer object data. The children are read into BimPlus objects,
 * ordered by dependency, mapped to analysis objects and finally added to a new model through the
 * model service. Importing from the root object is the same as importing its child list; the root
 * itself is not imported.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.BimPlus.Conversion.Contracts;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Contracts;
using ModelExchanger.BimPlus.WebViewer.Models.Data;

namespace ModelExchanger.BimPlus.Conversion.Implementation
{
    public sealed class WebViewerImportService : IWebViewerImportService
    {
        private readonly IAnalysisModelMapper mapperWrapper;
        private readonly IObjectDataImporter reader;
        private readonly IAnalysisModelService modelService;
        private readonly IBimPlusObjectSorter objectSorter;

        public WebViewerImportService(IAnalysisModelMapper mapperWrapper
            , IObjectDataImporter reader
            , IAnalysisModelService modelService
            , IBimPlusObjectSorter objectSorter)
        {
            this.mapperWrapper = Guard.IsNotNull(mapperWrapper, nameof(mapperWrapper));
            this.reader = Guard.IsNotNull(reader, nameof(reader));
            this.modelService = Guard.IsNotNull(modelService, nameof(modelService));
            this.objectSorter = Guard.IsNotNull(objectSorter, nameof(objectSorter));
        }

        public AnalysisModel Import(ObjectData root)
        {
            Guard.IsNotNull(root, nameof(root));
            return Import(root.Children);
        }

        /// <summary>
        /// Imports WebViewerObject and maps it to AnalysisObject.
        /// Objects are sorted by their dependencies
        /// </summary>
        /// <param name="objects">The objects loaded from the WebViewer model</param>
        private IReadOnlyList<IAnalysisObject> ImportObjects(IReadOnlyList<ChildObjectData> objects)
        {
            // Sorting sits between reading and mapping, so the mapper receives the objects in
            // dependency order rather than in the order they were read.
            var readData = reader.Import(objects);
            var sorted = objectSorter.OrderByDependency(readData);
            var mappedData = mapperWrapper.MapToAnalysisObjects(sorted, false);
            return mappedData;
        }

        public AnalysisModel Import(IReadOnlyList<ChildObjectData> objectData)
        {
            Guard.IsNotNull(objectData, nameof(objectData));
            var analysisObjects = ImportObjects(objectData);

            // Each call builds a new model, and nothing is kept between imports.
            var model = new AnalysisModel();
            modelService.AddItemsToModel(model, analysisObjects);
            return model;
        }
    }
}
