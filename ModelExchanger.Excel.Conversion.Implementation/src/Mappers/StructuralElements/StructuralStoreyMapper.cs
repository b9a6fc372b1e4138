/*
 * Converts a storey between its workbook row and the analysis model, copying id, name and height
 * level. Only the reading direction insists on a height level, while writing passes on whatever
 * the model holds.
 */
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    /// <summary>
    /// Maps a storey; the height level is required when reading from the spreadsheet.
    /// </summary>
    public sealed class StructuralStoreyMapper : ObjectMapperForTypeBase<StructuralStorey, ExcelStructuralStorey>
    {
        public override StructuralStorey MapToAdm(ExcelStructuralStorey excelObject)
        {
            // The guard runs before .Value, so a row with an empty HeightLevel cell is rejected
            // instead of building a storey.
            return new StructuralStorey(excelObject.Id, excelObject.Name, Guard.IsNotNull(excelObject.HeightLevel, nameof(excelObject.HeightLevel)).Value);
        }

        public override ExcelStructuralStorey MapToExcel(StructuralStorey analysisObject)
        {
            return new ExcelStructuralStorey
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                HeightLevel = analysisObject.HeightLevel
            };
        }
    }
}
