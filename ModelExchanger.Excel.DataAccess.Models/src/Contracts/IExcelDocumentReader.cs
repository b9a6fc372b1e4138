using System;
using System.IO;
using ModelExchanger.Excel.DataAccess.Models;

namespace ModelExchanger.Excel.DataAccess.Contracts
{
    /// <summary>
    /// Reads every configured worksheet of a workbook into one model.
    /// </summary>
    public interface IExcelDocumentReader
    {
        ExcelModel Read(Stream file, Version targetVersion);
    }
}
