using System;
using System.IO;
using ModelExchanger.Excel.DataAccess.Models;

namespace ModelExchanger.Excel.DataAccess.Contracts
{
    /// <summary>
    /// Writes an Excel model to a workbook. Versions left out are the newest supported version and
    /// the validity left out is <see cref="ExcelModelValidity.MustBeValidModel"/>.
    /// </summary>
    public interface IExcelExportService
    {
        ExcelExportResult Export(Stream stream, ExcelModel model);

        ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion);

        ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion, Version sourceVersion);

        ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion, Version sourceVersion, ExcelModelValidity validity);
    }
}
