/*
 * Reads a region row by resolving its node, owning member and material names through the reference
 * dictionary. It builds the region's edges with the curve extractor from the resolved nodes and
 * the EdgeShapes cell. Alignment text goes through the enum mapper in both directions. Writing
 * turns references back into names and edges into node and shape lists.
 */
using System.Linq;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Extensions;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    /// <summary>
    /// Converts regions of surface members to spreadsheet rows; the owning member is referenced by
    /// its name.
    /// </summary>
    public sealed class StructuralSurfaceMemberRegionMapper : ObjectMapperForTypeBase<StructuralSurfaceMemberRegion, ExcelStructuralSurfaceMemberRegion>
    {
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Region rows name their nodes, so the extractor walks the connections resolved in
        /// MapToAdm instead of building points from coordinates.
        /// </summary>
        private readonly ICurveExtractor<StructuralPointConnection> curveExtractor;
        private readonly IEnumMapper enumMapper;

        public StructuralSurfaceMemberRegionMapper(IReferenceDictionary referenceDictionary, ICurveExtractor<StructuralPointConnection> curveExtractor, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.curveExtractor = curveExtractor;
            this.enumMapper = enumMapper;
        }

        public override StructuralSurfaceMemberRegion MapToAdm(ExcelStructuralSurfaceMemberRegion excelObject)
        {
            // The order of names in the Nodes cell sets the edge order: each edge starts on the
            // node where the previous one ended.
            var nodes = Helpers.ExcelNodesHelper.GetNodesToCore(excelObject.Nodes, referenceDictionary.GetReferenceObject<StructuralPointConnection>);
            // Member2D and Material are resolved by name here; the thickness is handled in the
            // separate step below.
            var region = new StructuralSurfaceMemberRegion(excelObject.Id, excelObject.Name,
                referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(excelObject.Member2D),
                curveExtractor.ExtractCurvesFromExcel(excelObject, nodes),
                referenceDictionary.GetReferenceObject<StructuralMaterial>(excelObject.Material))
            {
                Alignment = enumMapper.StringToEnum<Member2DAlignment>(excelObject.Alignment),
                EccentricityEz = excelObject.EccentricityEz,
                Area = excelObject.Area,
                ParentId = excelObject.ParentId
            };
            // Thickness is set only when the cell has a value; an empty cell leaves whatever the
            // constructor set instead of assigning an empty value.
            if (excelObject.Thickness.HasValue)
            {
                region.Thickness = excelObject.Thickness.Value;
            }

            return region;
        }

        /// <summary>
        /// Material and Member2D must be set. Unlike a surface member, a region's thickness is
        /// copied as a single value.
        /// </summary>
        public override ExcelStructuralSurfaceMemberRegion MapToExcel(StructuralSurfaceMemberRegion analysisObject)
        {
            // Alignment goes back to text through the same enum mapper that parsed it in MapToAdm.
            return new ExcelStructuralSurfaceMemberRegion()
                       {
                           Id = analysisObject.Id,
                           Name = analysisObject.Name,
                           Material = analysisObject.Material.Name,
                           Thickness = analysisObject.Thickness,
                           Alignment = enumMapper.EnumToString(analysisObject.Alignment),
                           Member2D = analysisObject.Member2D.Name,
                           Nodes = analysisObject.Edges.GetNodesListFromCurves(),
                           EdgeShapes = analysisObject.Edges.GetShapesListFromCurves(),
                           EccentricityEz = analysisObject.EccentricityEz,
                           Area = analysisObject.Area,
                           ParentId = analysisObject.ParentId
                       }; 
        }
    }
}
