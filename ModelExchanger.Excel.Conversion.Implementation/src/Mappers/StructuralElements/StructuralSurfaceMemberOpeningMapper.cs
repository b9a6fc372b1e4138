/*
 * Reads an opening row by resolving its node names and parent member name through the reference
 * dictionary. It then builds the outline edges with the curve extractor from the resolved nodes
 * and the row's EdgeShapes cell. Writing turns the parent and edges back into names and lists.
 */
using System.Linq;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Extensions;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    /// <summary>
    /// Converts openings in surface members to spreadsheet rows; the parent member is referenced by
    /// its name.
    /// </summary>
    public sealed class StructuralSurfaceMemberOpeningMapper : ObjectMapperForTypeBase<StructuralSurfaceMemberOpening, ExcelStructuralSurfaceMemberOpening>
    {
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Opening rows name their nodes, so the extractor reuses the connections resolved in
        /// MapToAdm instead of building its own points.
        /// </summary>
        private readonly ICurveExtractor<StructuralPointConnection> curveExtractor;

        public StructuralSurfaceMemberOpeningMapper(IReferenceDictionary referenceDictionary, ICurveExtractor<StructuralPointConnection> curveExtractor)
        {
            this.referenceDictionary = referenceDictionary;
            this.curveExtractor = curveExtractor;
        }

        public override StructuralSurfaceMemberOpening MapToAdm(ExcelStructuralSurfaceMemberOpening excelObject)
        {
            // The resolved nodes are the list the extractor walks in order, so the order of node
            // names in the row sets the order of the outline's edges.
            var nodes = Helpers.ExcelNodesHelper.GetNodesToCore(excelObject.Nodes, referenceDictionary.GetReferenceObject<StructuralPointConnection>);
            // The parent surface member is looked up by the name in Member2D; only Area and
            // ParentId are copied beyond the constructor arguments.
            return new StructuralSurfaceMemberOpening(excelObject.Id, excelObject.Name,
                referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(excelObject.Member2D),
                curveExtractor.ExtractCurvesFromExcel(excelObject, nodes))
            {
                Area = excelObject.Area,
                ParentId = excelObject.ParentId
            };
        }

        /// <summary>
        /// Member2D must be set. Nodes and EdgeShapes come from the same edges in the same order,
        /// so the outline can be rebuilt from them.
        /// </summary>
        public override ExcelStructuralSurfaceMemberOpening MapToExcel(StructuralSurfaceMemberOpening analysisObject)
        {
            // Area and ParentId are copied unchanged, as MapToAdm does in the other direction.
            return new ExcelStructuralSurfaceMemberOpening()
                       {
                           Id = analysisObject.Id,
                           Name = analysisObject.Name,
                           Member2D = analysisObject.Member2D.Name,
                           Nodes = analysisObject.Edges.GetNodesListFromCurves(),
                           EdgeShapes = analysisObject.Edges.GetShapesListFromCurves(),
                           Area = analysisObject.Area,
                           ParentId = analysisObject.ParentId
                       }; 
        }
    }
}
