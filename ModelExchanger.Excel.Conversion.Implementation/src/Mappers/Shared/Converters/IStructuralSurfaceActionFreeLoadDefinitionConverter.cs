/*
 * Contract that builds the ADM free surface load from a spreadsheet free surface action, using a
 * coordinate array the caller supplies.
 */
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.Subtypes.Load;
using ModelExchanger.Excel.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters
{
    public interface IStructuralSurfaceActionFreeLoadDefinitionConverter
    {
        IStructuralSurfaceActionFreeLoad Resolve(ExcelStructuralSurfaceActionFree source, Coordinate[] coordinates);
    }
}
