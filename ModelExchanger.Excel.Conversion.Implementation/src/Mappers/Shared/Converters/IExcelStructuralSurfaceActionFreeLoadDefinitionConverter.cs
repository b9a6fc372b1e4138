/*
 * Contract that builds the spreadsheet load-definition subtype from an ADM free surface action,
 * for the ADM-to-spreadsheet direction.
 */
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters
{
    public interface IExcelStructuralSurfaceActionFreeLoadDefinitionConverter
    {
        ExcelStructuralSurfaceActionFreeLoadDefinition Resolve(StructuralSurfaceActionFree source);
    }
}
