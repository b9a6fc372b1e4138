using ModelExchanger.AnalysisDataModel;
using System.IO;

namespace ModelExchanger.Excel.Conversion.Contracts
{
    /// <summary>
    /// Defines a contract for an object that reads SAF Excel files using the specified import options control
    /// </summary>
    public interface IExcelReader
    {
        /// <summary>
        /// Gets an <see cref="ImportResult"/> from an Excel file containing SAF data
        /// </summary>
        /// <param name="excelFile">The Excel file containing the SAF data to import</param>
        /// <returns>The import result of the file</returns>
        ImportResult Read(Stream excelFile);

        /// <summary>
        /// Gets an <see cref="ImportResult"/> from an Excel file containing SAF data
        /// </summary>
        /// <param name="excelFile">The Excel file containing the SAF data to import</param>
        /// <param name="options">The options to use to import data</param>
        /// <returns>The import result of the file</returns>
        ImportResult Read(Stream excelFile, ExcelImportControl options);
    }
}
