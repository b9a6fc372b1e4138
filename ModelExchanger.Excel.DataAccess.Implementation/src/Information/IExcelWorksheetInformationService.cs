/*
 * Builds worksheet layout information for one object type. On import it works from an existing
 * workbook and takes a caller-supplied list for validation errors. On export it works from the
 * objects to be written. Both directions take the unit system and compatibility version into
 * account.
 */
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Tools.Excel;
using System;
using System.Collections.Generic;

namespace ModelExchanger.Excel.DataAccess.Implementation.Information
{
    public interface IExcelWorksheetInformationService
    {
        WorksheetInformation GetWorksheetInformationForImport(IExcelWrapper wrapper, Type objectType, List<ValidationResult> validationErrors, SystemOfUnits unitSystem, Version compatibilityVersion);

        WorksheetInformation GetWorksheetInformationForExport(Type objectType, IEnumerable<IExcelModuleObject> objects, SystemOfUnits unitSystem, Version compatibilityVersion);
    }
}
