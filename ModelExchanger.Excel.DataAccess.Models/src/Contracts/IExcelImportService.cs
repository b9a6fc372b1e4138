using System;
using System.IO;
using ModelExchanger.Excel.DataAccess.Models;

namespace ModelExchanger.Excel.DataAccess.Contracts
{
    /// <summary>
    /// Reads a workbook into an Excel model; rows that fail validation are left out and reported in
    /// the model's validation errors.
    /// </summary>
    public interface IExcelImportService
    {
        /// <summary>
        /// Reads the workbook as the newest supported version.
        /// </summary>
        ExcelModel Import(Stream stream);

        /// <summary>
        /// Reads the workbook as the given version, converting from the version the file names.
        /// </summary>
        ExcelModel Import(Stream stream, Version targetVersion);
    }
}
