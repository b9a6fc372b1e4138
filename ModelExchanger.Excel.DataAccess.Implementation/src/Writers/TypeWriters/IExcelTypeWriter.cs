/*
 * Converts an instance's property value into the value written to the sheet, for one Excel type
 * and unit system.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using System;

namespace ModelExchanger.Excel.DataAccess.Implementation.Writers.TypeWriters
{
    public interface IExcelTypeWriter
    {
        Type ExcelType { get; }

        object GetValueToWrite(object instance, object value, SystemOfUnits unitSystem);
    }
}
