namespace ModelExchanger.BimPlus.Conversion.Contracts
{
    using System;
    using System.Collections.Generic;
    using ModelExchanger.AnalysisDataModel.Models;
    using BimPlus.WebViewer.Models;
    using BimPlus.WebViewer.Models.Data;

    /// <summary>
    /// Service that provides methods for exporting data to BIM+ WebViefwer
    /// </summary>
    public interface IWebViewerExportService
    {
        /// <summary>
        /// Converts a <see cref="AnalysisModel"/> to a <see cref="WebViewerAnalysisModelFormat"/>
        /// </summary>
        /// <param name="model">The model that should be converted</param>
        /// <param name="admToBimPlusIdMapping">
        /// maps the ids of the createdm the admToBimPlusIdMapping <see cref="AnalysisModel"/> to the
        /// ids of the <see cref="Entity"/> in the bimPLus model with the entity id of the <see cref="BimPlus.WebViewer.Models.Data.BimPlusModelInformation"/></param>
        /// <param name="analysisToStructuralMapping">
        /// maps <see cref="AnalysisMember1D"/> and <see cref="AnalysisOutline"/> ids to the ids of the applying
        /// <see cref="StructuralItem1D"/> and <see cref="Slab"/>
        /// </param>
        /// <returns>The converted model.</returns>
        WebViewerAnalysisModelFormat ConvertToWebViewerFormat(AnalysisModel model, IReadOnlyDictionary<Guid, Guid> admToBimPlusIdMapping = null, IReadOnlyDictionary<Guid, Guid> analysisToStructuralMapping = null);

        /// <summary>
        /// Gets the ad mapping.
        /// </summary>
        /// <param name="objectData">The child object data.</param>
        IReadOnlyDictionary<Guid, Guid> GetMapping(IReadOnlyList<ChildObjectData> objectData);
    }
}
