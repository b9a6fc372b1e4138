using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Extensions;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    /// <summary>
    /// Converts surface members between the analysis model and their spreadsheet rows, including
    /// thickness, edge nodes and edge shapes.
    /// </summary>
    public sealed class StructuralSurfaceMemberMapper : ObjectMapperForTypeBase<StructuralSurfaceMember, ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralSurfaceMember>
    {
        private readonly IReferenceDictionary referenceDictionary;
        private readonly IFlexibleEnumMapper flexibleEnumMapper;
        private readonly ICurveExtractor<StructuralPointConnection> curveExtractor;

        public StructuralSurfaceMemberMapper(IReferenceDictionary referenceDictionary, IFlexibleEnumMapper flexibleEnumMapper, ICurveExtractor<StructuralPointConnection> curveExtractor)
        {
            this.referenceDictionary = referenceDictionary;
            this.flexibleEnumMapper = flexibleEnumMapper;
            this.curveExtractor = curveExtractor;
        }

        /// <summary>
        /// Builds the analysis thickness from the row's distribution. Constant needs only the first
        /// value; surface varying needs three points and three values; every other distribution
        /// uses two points and two values. A missing value needed by the chosen case throws on
        /// Value.
        /// </summary>
        private MemberThickness<StructuralPointConnection> GetThicknessFromExcel(ExcelSurfaceDistributionVarying type, ExcelMemberThickness excelThickness)
        {
            switch (type)
            {
                case ExcelSurfaceDistributionVarying.Constant:
                    return new MemberThickness<StructuralPointConnection>(excelThickness.ThicknessFirst.Value);
                case ExcelSurfaceDistributionVarying.SurfaceVarying:
                    return new MemberThickness<StructuralPointConnection>(referenceDictionary.GetReferenceObject<StructuralPointConnection>(excelThickness.PointFirst),
                        excelThickness.ThicknessFirst.Value,
                        referenceDictionary.GetReferenceObject<StructuralPointConnection>(excelThickness.PointSecond),
                        excelThickness.ThicknessSecond.Value,
                        referenceDictionary.GetReferenceObject<StructuralPointConnection>(excelThickness.PointThird),
                        excelThickness.ThicknessThird.Value);
                default:
                    // The distribution is passed through so the two-point form keeps which varying
                    // kind it is.
                    return new MemberThickness<StructuralPointConnection>(type,
                        referenceDictionary.GetReferenceObject<StructuralPointConnection>(excelThickness.PointFirst),
                        excelThickness.ThicknessFirst.Value,
                        referenceDictionary.GetReferenceObject<StructuralPointConnection>(excelThickness.PointSecond),
                        excelThickness.ThicknessSecond.Value);
            }
        }

        /// <summary>
        /// Writes one spreadsheet row for a surface member. Material must be set; thickness points
        /// are written by name and may be empty for a constant thickness.
        /// </summary>
        public override ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralSurfaceMember MapToExcel(StructuralSurfaceMember analysisObject)
        {
            return new ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralSurfaceMember()
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Type = flexibleEnumMapper.MapToExcel(analysisObject.Type),
                Material = analysisObject.Material.Name,
                Thickness = new ExcelMemberThickness() { Distribution = analysisObject.Thickness.Distribution, PointFirst =  analysisObject.Thickness.PointFirst?.Name, PointSecond = analysisObject.Thickness.PointSecond?.Name, PointThird = analysisObject.Thickness.PointThird?.Name, ThicknessFirst = analysisObject.Thickness.ThicknessFirst, ThicknessSecond = analysisObject.Thickness.ThicknessSecond, ThicknessThird = analysisObject.Thickness.ThicknessThird},
                Alignment = analysisObject.Alignment,
                Nodes = analysisObject.Edges.GetNodesNamesListFromCurves(),
                InternalNodes = analysisObject.InternalNodes.Select(iNode => iNode.Name).ToArray(),
                EdgeShapes = analysisObject.Edges.ExtractSegments().ToArray(),
                Area = analysisObject.Area,
                Layer = analysisObject.Layer,
                LCSAdjustmentLCS = analysisObject.LCSAdjustment.LCS,
                LCSAdjustmentRotation = analysisObject.LCSAdjustment.Rotation,
                LCSAdjustmentX = analysisObject.LCSAdjustment.X,
                LCSAdjustmentY = analysisObject.LCSAdjustment.Y,
                LCSAdjustmentZ = analysisObject.LCSAdjustment.Z,
                AnalysisEccentricityZ = analysisObject.AnalysisEccentricityZ,
                StructuralEccentricityZ = analysisObject.StructuralEccentricityZ,
                Shape = analysisObject.Shape,
                Behaviour = analysisObject.Behaviour,
                Color = analysisObject.Color != null ? $"#{analysisObject.Color.Value:X}" : null,
                ParentId = analysisObject.ParentId,
            };
        }
    }
}
