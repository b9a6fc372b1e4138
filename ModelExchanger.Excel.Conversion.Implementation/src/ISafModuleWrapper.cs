using System;
using System.IO;
using GarveNor.FluentValidation;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Models;

namespace ModelExchanger.Excel.Conversion.Implementation
{
    /// <summary>
    /// Facility for separating code directly interfacing the SAF excel DataAccess package.
    /// </summary>
    public interface ISafModuleWrapper
    {
        /// <summary>
        /// Exports an excel model
        /// </summary>
        /// <param name="stream">Memory stream to store the model document</param>
        /// <param name="model">ADM analysis model to be exported</param>
        /// <returns>Result of model export</returns>
        ExcelExportResult Export(Stream stream, ExcelModel model);


        /// <summary>
        /// Exports an excel model in the expected version
        /// </summary>
        /// <param name="stream">Memory stream to store the model document</param>
        /// <param name="model">ADM analysis model to be exported</param>
        /// <param name="targetVersion">Target version of analysis model</param>
        /// <returns>Result of model export</returns>
        ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion);

        /// <summary>
        /// Exports an excel model in the expected version
        /// </summary>
        /// <param name="stream">Memory stream to store the model document</param>
        /// <param name="model">ADM analysis model to be exported</param>
        /// <param name="targetVersion">Target version of analysis model</param>
        /// <param name="sourceVersion">Source version of analysis model</param>
        /// <returns>Result of model export</returns>
        ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion, Version sourceVersion);

        /// <summary>
        /// Exports an excel model in the expected version, together with the model validity to be
        /// recorded. The other parameters have the same meaning as in the shorter overloads.
        /// </summary>
        ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion, Version sourceVersion, ExcelModelValidity validity);

        /// <summary>
        /// Imports an Excel-powered modified model template with model
        /// </summary>
        /// <param name="stream">Memory stream storing the ADM document</param>
        /// <returns>Result of model import</returns>
        ExcelModel Import(Stream stream);

        /// <summary>
        /// Imports an Excel-powered modified model template with model in a specific version
        /// </summary>
        /// <param name="stream">Memory stream storing the ADM document</param>
        /// <param name="targetVersion">Expected model format</param>
        /// <returns>Result of model import</returns>
        ExcelModel Import(Stream stream, Version targetVersion);

        /// <summary>
        /// Conversion of SAF based validation result
        /// </summary>
        /// <param name="value">SAF based validation result</param>
        ValidationResult ConvertSafValidationResult(ValidationResult value);
    }
}
