using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Tools.Excel;

namespace ModelExchanger.Excel.DataAccess.Contracts
{
    /// <summary>
    /// Reads the objects of one type from the current worksheet of the wrapper.
    /// </summary>
    public interface IExcelWorksheetReader
    {
        ExcelModel Read(IExcelWrapper excelWrapper, Type objectType, SystemOfUnits units, Version sourceVersion, Version targetVersion);
    }
}
