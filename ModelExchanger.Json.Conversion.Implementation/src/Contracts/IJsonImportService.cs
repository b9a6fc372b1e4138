using System.Collections.Generic;
using System.IO;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.Json.Conversion.Contracts
{
    /// <summary>
    /// Reads analysis objects from a JSON array, either into a new validated model or as a list of
    /// objects for an existing model.
    /// </summary>
    public interface IJsonImportService
    {
        AnalysisModel Import(string json);

        AnalysisModel Import(Stream stream);

        IReadOnlyList<IAnalysisObject> Import(string json, AnalysisModel existingModel);

        IReadOnlyList<IAnalysisObject> Import(Stream stream, AnalysisModel existingModel);
    }
}
