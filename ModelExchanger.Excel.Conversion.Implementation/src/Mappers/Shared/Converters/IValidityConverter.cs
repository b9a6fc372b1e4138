/*
 * Contract that converts validity between ADM and spreadsheet form; the spreadsheet side is
 * nullable both as input and as output.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.Conversion.Implementation.Extensions;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters
{
    public interface IValidityConverter
    {
        Validity ToADM(ExcelValidity? excelValidity);

        ExcelValidity? ToExcel(Validity admValidity);
    }
}
