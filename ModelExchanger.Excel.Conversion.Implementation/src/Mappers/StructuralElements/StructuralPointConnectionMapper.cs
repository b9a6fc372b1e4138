/*
 * Converts a structural point connection between its spreadsheet row form and the analysis model
 * form, copying the id, name and X, Y, Z coordinates in both directions.
 */
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    public sealed class StructuralPointConnectionMapper : ObjectMapperForTypeBase<StructuralPointConnection, ExcelStructuralPointConnection>
    {
        public override StructuralPointConnection MapToAdm(ExcelStructuralPointConnection excelObject)
        {
            // The coordinates can be absent in the row, so each one is checked by name before its
            // Value is read below.
            Guard.IsNotNull(excelObject.X, nameof(excelObject.X));
            Guard.IsNotNull(excelObject.Y, nameof(excelObject.Y));
            Guard.IsNotNull(excelObject.Z, nameof(excelObject.Z));

            return new StructuralPointConnection(excelObject.Id, excelObject.Name, excelObject.X.Value, excelObject.Y.Value,
                excelObject.Z.Value);
        }

        /// <summary>
        /// Export needs no checks, because every field is copied directly into the row.
        /// </summary>
        public override ExcelStructuralPointConnection MapToExcel(StructuralPointConnection analysisObject)
        {
            return new ExcelStructuralPointConnection
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                X = analysisObject.X,
                Y = analysisObject.Y,
                Z = analysisObject.Z
            };
        }
    }
}
