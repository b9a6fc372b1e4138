using System.Collections.Generic;
using System.IO;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.Json.Conversion.Contracts
{
    /// <summary>
    /// Writes a model or a list of analysis objects as one JSON array, to a string or a stream.
    /// </summary>
    public interface IJsonExportService
    {
        string Export(AnalysisModel model);

        void Export(AnalysisModel model, Stream exportTo);

        string Export(IReadOnlyList<IAnalysisObject> objects);

        void Export(IReadOnlyList<IAnalysisObject> objects, Stream exportTo);
    }
}
