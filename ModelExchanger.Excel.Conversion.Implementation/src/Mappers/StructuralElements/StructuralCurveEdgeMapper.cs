/*
 * Converts an edge curve of a surface member between a spreadsheet row and the analysis model. On
 * import, the node names and the member are resolved through the reference dictionary, and the
 * curve extractor rebuilds the segments from the row and those nodes. On export, the member name
 * is written, and both the node list and the segment shapes are derived from the model segments.
 */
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
    /// Maps an internal edge of a 2D member; on import the member and the nodes are looked up by
    /// name and the segments rebuilt from them.
    /// </summary>
    public sealed class StructuralCurveEdgeMapper : ObjectMapperForTypeBase<StructuralCurveEdge, ExcelStructuralCurveEdge>
    {
        /// <summary>
        /// Looks up node names and the Member2D name and returns the matching model objects.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        private readonly ICurveExtractor<StructuralPointConnection> curveExtractor;

        public StructuralCurveEdgeMapper(IReferenceDictionary referenceDictionary, ICurveExtractor<StructuralPointConnection> curveExtractor)
        {
            this.referenceDictionary = referenceDictionary;
            this.curveExtractor = curveExtractor;
        }

        /// <summary>
        /// Node names are resolved before the edge is built, because the curve extractor receives
        /// the resolved nodes together with the row.
        /// </summary>
        public override StructuralCurveEdge MapToAdm(ExcelStructuralCurveEdge excelObject)
        {
            var nodes = Helpers.ExcelNodesHelper.GetNodesToCore(excelObject.Nodes, referenceDictionary.GetReferenceObject<StructuralPointConnection>);
            return new StructuralCurveEdge(excelObject.Id, excelObject.Name,
                referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(excelObject.Member2D),
                curveExtractor.ExtractCurvesFromExcel(excelObject, nodes))
            {
                ParentId = excelObject.ParentId
            };
        }

        /// <summary>
        /// Member2D is read without a null check, so the edge must have a surface member. The Nodes
        /// and Segments cells are both built from the same Segments collection.
        /// </summary>
        public override ExcelStructuralCurveEdge MapToExcel(StructuralCurveEdge analysisObject)
        {
            var excelObject = new ExcelStructuralCurveEdge
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Member2D = analysisObject.Member2D.Name,
                Nodes = analysisObject.Segments.GetNodesListFromCurves(),
                Segments = analysisObject.Segments.GetShapesListFromCurves(),
                ParentId = analysisObject.ParentId
            };
            return excelObject;
        }
    }
}
