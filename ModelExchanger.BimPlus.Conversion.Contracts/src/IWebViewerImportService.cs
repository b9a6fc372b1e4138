namespace ModelExchanger.BimPlus.Conversion.Contracts
{
    using System.Collections.Generic;
    using ModelExchanger.AnalysisDataModel.Models;
    using BimPlus.WebViewer.Models.Data;

    /// <summary>
    /// Provides methods for importing data from the BIM+ viewerapi into the analysis data model.
    /// </summary>
    public interface IWebViewerImportService
    {
        /// <summary>
        /// Imports the specified root.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <returns>Imported <see cref="AnalysisModel"/></returns>
        AnalysisModel Import(ObjectData root);

        /// <summary>
        /// Imports the specified object data.
        /// </summary>
        /// <param name="objectData">The correct child object data.</param>
        /// <returns>Imported <see cref="AnalysisModel"/></returns>
        AnalysisModel Import(IReadOnlyList<ChildObjectData> objectData);
    }
}
