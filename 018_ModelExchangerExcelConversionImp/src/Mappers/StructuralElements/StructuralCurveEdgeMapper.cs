using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Extensions;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using System.Linq;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    /// <summary>
    /// Only the export direction is implemented here. The reference dictionary and curve extractor
    /// are held but are not used by MapToExcel.
    /// </summary>
    public sealed class StructuralCurveEdgeMapper : ObjectMapperForTypeBase<StructuralCurveEdge, ExcelStructuralCurveEdge>
    {
        private readonly IReferenceDictionary referenceDictionary;
        private readonly ICurveExtractor<StructuralPointConnection> curveExtractor;

        public StructuralCurveEdgeMapper(IReferenceDictionary referenceDictionary, ICurveExtractor<StructuralPointConnection> curveExtractor)
        {
            this.referenceDictionary = referenceDictionary;
            this.curveExtractor = curveExtractor;
        }

        public override ExcelStructuralCurveEdge MapToExcel(StructuralCurveEdge analysisObject)
        {
            var excelObject = new ExcelStructuralCurveEdge
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Member2D = analysisObject.Member2D.Name,
                Nodes = analysisObject.Segments.GetNodesNamesListFromCurves(),
                Segments = analysisObject.Segments.ExtractSegments().ToArray(),
                ParentId = analysisObject.ParentId
            };
            return excelObject;
        }
    }
}
