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
    /// Converts regions of surface members to spreadsheet rows; the owning member is referenced by
    /// its name.
    /// </summary>
    public sealed class StructuralSurfaceMemberRegionMapper : ObjectMapperForTypeBase<StructuralSurfaceMemberRegion, ExcelStructuralSurfaceMemberRegion>
    {
        private readonly IReferenceDictionary referenceDictionary;
        private readonly ICurveExtractor<StructuralPointConnection> curveExtractor;

        public StructuralSurfaceMemberRegionMapper(IReferenceDictionary referenceDictionary, ICurveExtractor<StructuralPointConnection> curveExtractor)
        {
            this.referenceDictionary = referenceDictionary;
            this.curveExtractor = curveExtractor;
        }

        /// <summary>
        /// Material and Member2D must be set. Unlike a surface member, a region's thickness is
        /// copied as a single value.
        /// </summary>
        public override ExcelStructuralSurfaceMemberRegion MapToExcel(StructuralSurfaceMemberRegion analysisObject)
        {
            return new ExcelStructuralSurfaceMemberRegion()
                       {
                           Id = analysisObject.Id,
                           Name = analysisObject.Name,
                           Material = analysisObject.Material.Name,
                           Thickness = analysisObject.Thickness,
                           Alignment = analysisObject.Alignment,
                           Member2D = analysisObject.Member2D.Name,
                           Nodes = analysisObject.Edges.GetNodesNamesListFromCurves(),
                           EdgeShapes = analysisObject.Edges.ExtractSegments().ToArray(),
                           EccentricityEz = analysisObject.EccentricityEz,
                           Area = analysisObject.Area,
                           ParentId = analysisObject.ParentId
                       }; 
        }
    }
}
