using System;
using System.Collections.Generic;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Models;

namespace ModelExchanger.BimPlus.WebViewer.Contracts
{
    /// <summary>
    /// Builds the web-viewer format (attributes, objects, geometry and source geometry) from
    /// platform objects.
    /// </summary>
    public interface IWebViewerFormatCreator
    {
        /// <summary>
        /// The mapping from analysis to structural object ids may be null.
        /// </summary>
        WebViewerAnalysisModelFormat Create(IReadOnlyList<IBimPlusObject> objects,
            IReadOnlyDictionary<Guid, Guid> analysisToStructuralMapping);
    }
}
