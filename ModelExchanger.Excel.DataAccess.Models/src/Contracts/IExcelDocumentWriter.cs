using System;
using System.Collections.Generic;
using System.IO;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.DataAccess.Contracts
{
    /// <summary>
    /// Writes the objects to a workbook, one worksheet per configured type.
    /// </summary>
    public interface IExcelDocumentWriter
    {
        void Write(Stream stream, IEnumerable<IExcelModuleObject> objects, SystemOfUnits units, Version sourceVersion, Version targetVersion);
    }
}
