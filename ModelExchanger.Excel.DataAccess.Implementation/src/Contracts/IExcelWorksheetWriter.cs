using System;
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Tools.Excel;

namespace ModelExchanger.Excel.DataAccess.Contracts
{
    /// <summary>
    /// Writes the objects of one type to the current worksheet of the wrapper.
    /// </summary>
    public interface IExcelWorksheetWriter
    {
        void Write(IExcelWrapper wrapper, Type excelObjectType, IEnumerable<IExcelModuleObject> objects, SystemOfUnits units, Version sourceVersion, Version targetVersion);
    }
}
