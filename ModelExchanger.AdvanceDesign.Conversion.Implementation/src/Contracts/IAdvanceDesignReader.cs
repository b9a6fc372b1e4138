using System.IO;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.AdvanceDesign.Conversion.Contracts;

public interface IAdvanceDesignReader
{
    /// <summary>
    /// Reads an Advance Design text export into an analysis model; with
    /// ThrowExceptionForInvalidModel, errors are thrown instead of returned in the result.
    /// </summary>
    ImportResult Read(Stream stream, AnalysisModelImportValidity validity);
}
