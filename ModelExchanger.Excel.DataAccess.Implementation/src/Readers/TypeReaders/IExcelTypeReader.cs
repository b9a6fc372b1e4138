/*
 * Converts a raw cell value for one Excel type into the value to store, using the unit system.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using System;

namespace ModelExchanger.Excel.DataAccess.Implementation.Readers.TypeReaders
{
    public interface IExcelTypeReader
    {
        Type ExcelType { get; }

        object SetValueToRead(object instance, object rawValue, SystemOfUnits unitSystem);
    }
}
