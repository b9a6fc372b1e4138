/*
 * Limits on worksheet rows, columns and cell text, plus a list of SafVersions.
 */
using System;

namespace ModelExchanger.Excel.DataAccess.Models.Infrastructure {
    public interface IExcelConstants
    {
        int WorksheetRowLimit { get; }
        int WorksheetColumnLimit { get; }
        int CellCharacterLimit { get; }

        Version[] SafVersions { get; }
    }
}
