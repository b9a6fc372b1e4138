/*
 * Assembles the viewer format from one object list. It passes the same list to four services in
 * turn: attributes, objects, geometry and source geometry. Only the source-geometry service also
 * gets the analysis-to-structural mapping. The four results are combined into one
 * WebViewerAnalysisModelFormat. The mapping is not guarded, and the SourceGeometryService shown
 * above returns an empty map when it is null.
 */
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Contracts;
using ModelExchanger.BimPlus.WebViewer.Implementation.Attributes;
using ModelExchanger.BimPlus.WebViewer.Implementation.Geometry;
using ModelExchanger.BimPlus.WebViewer.Implementation.Objects;
using ModelExchanger.BimPlus.WebViewer.Implementation.SourceGeometry;
using ModelExchanger.BimPlus.WebViewer.Models;
using GarveNor.CodeContracts;
using System;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.WebViewer.Implementation
{
    public class WebViewerFormatCreator : IWebViewerFormatCreator
    {
        private readonly IAttributesService attributesService = default;
        private readonly IObjectsService objectsService = default;
        private readonly IGeometryService geometryService = default;
        private readonly ISourceGeometryService sourceGeometryService = default;
        public WebViewerFormatCreator(IAttributesService attributesService, IObjectsService objectsService, IGeometryService geometryService, ISourceGeometryService sourceGeometryService)
        {
            this.attributesService = Guard.IsNotNull(attributesService, nameof(attributesService));
            this.objectsService = Guard.IsNotNull(objectsService, nameof(objectsService));
            this.geometryService = Guard.IsNotNull(geometryService, nameof(geometryService));
            this.sourceGeometryService = Guard.IsNotNull(sourceGeometryService, nameof(sourceGeometryService));
        }

        /// <summary>
        /// Only the object list is checked; each service's own rules decide how it handles the
        /// list.
        /// </summary>
        public WebViewerAnalysisModelFormat Create(IReadOnlyList<IBimPlusObject> objects,
            IReadOnlyDictionary<Guid, Guid> analysisToStructuralMapping)
        {
            Guard.IsNotNull(objects, nameof(objects));
            var attributes = attributesService.Create(objects);
            var objectsData = objectsService.Create(objects);
            var geometry = geometryService.Create(objects);
            var sourceGeometry = sourceGeometryService.Create(objects, analysisToStructuralMapping);

            return new WebViewerAnalysisModelFormat(attributes, objectsData, geometry, sourceGeometry);
        }
    }
}
