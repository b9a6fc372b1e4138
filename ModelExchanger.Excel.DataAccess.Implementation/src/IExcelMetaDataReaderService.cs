/*
 * Reads workbook-level settings from an opened Excel wrapper: the unit system and the
 * compatibility version, each with help from the object configurator.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Tools.Excel;
using System;

namespace ModelExchanger.Excel.DataAccess.Implementation
{
    public interface IExcelMetaDataReaderService
    {
        SystemOfUnits ReadSystemOfUnits(IExcelWrapper wrapper, IExcelObjectConfigurator objectConfigurator);

        Version ReadCompatibilityVersion(IExcelWrapper wrapper, IExcelObjectConfigurator objectConfigurator);
    }
}
