/*
 * Wraps another format creator and gives every object that lacks a BimPlusId a new random Guid
 * before delegating. The objects are changed in place, so the caller sees the new ids afterwards.
 * Existing ids are kept. This matters downstream: the SourceGeometryService shown drops objects
 * whose BimPlusId is null.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Contracts;
using ModelExchanger.BimPlus.WebViewer.Models;
using GarveNor.CodeContracts;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.WebViewer.Implementation
{
    /// <summary>
    /// Beim Aufruf Create werden alle Id´s die int im Datenmodell null enthalten erzeugt
    /// </summary>
    public sealed class WebViewerFormatCreatorSetBimPlusIds : IWebViewerFormatCreator
    {
        private readonly IWebViewerFormatCreator decorated = default;
        public WebViewerFormatCreatorSetBimPlusIds(IWebViewerFormatCreator decorated)
        {
            this.decorated = Guard.IsNotNull(decorated, nameof(decorated));
        }

        public WebViewerAnalysisModelFormat Create(IReadOnlyList<IBimPlusObject> objects,
            IReadOnlyDictionary<Guid, Guid> analysisToStructuralMapping)
        {
            Guard.IsNotNull(objects, nameof(objects));
            // Ids are assigned before delegating so every service in the wrapped creator sees the
            // same ids.
            foreach (var obj in objects)
            {
                if (!obj.BimPlusId.HasValue)
                {
                    obj.BimPlusId = Guid.NewGuid();
                }
            }

            return decorated.Create(objects, analysisToStructuralMapping);
        }
    }
}
