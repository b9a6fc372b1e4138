using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Excel.DataAccess.Models;
using System;
using System.IO;

namespace ModelExchanger.Excel.Conversion.Contracts
{
    /// <summary>
    /// Defines a contract for an object that can write an analysis model to SAF Excel file
    /// </summary>
    public interface IExcelWriter
    {
        /// <summary>
        /// Writes an <see cref="AnalysisModel"/> to a stream representing an Excel file
        /// </summary>
        /// <param name="stream">The stream to write to</param>
        /// <param name="model">The model to write</param>
        void Write(Stream stream, AnalysisModel model);

        /// <summary>
        /// Writes an <see cref="AnalysisModel"/> to a stream representing an Excel file using a specific version of SAF
        /// </summary>
        /// <param name="stream">The stream to write to</param>
        /// <param name="model">The model to write</param>
        /// <param name="targetVersion">The SAF version of the Excel file to write to</param>
        void Write(Stream stream, AnalysisModel model, Version targetVersion);

        /// <summary>
        /// Writes an <see cref="ExcelModel"/> to a stream representing an Excel file using a specific version of SAF
        /// </summary>
        /// <param name="stream">The stream to write to</param>
        /// <param name="model">The model to write</param>
        /// <param name="sourceVersion">The SAF version of the <paramref name="model"/> to write from</param>
        /// <param name="targetVersion">The SAF version of the Excel file to write to</param>
        void Write(Stream stream, ExcelModel model, Version sourceVersion, Version targetVersion);
    }
}
