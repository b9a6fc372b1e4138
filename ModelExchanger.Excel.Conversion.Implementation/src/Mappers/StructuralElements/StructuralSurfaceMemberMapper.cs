/*
 * Reads a surface member row by resolving its node, material and thickness-point names through the
 * reference dictionary. It then passes the resolved nodes with the row to the curve extractor,
 * which builds the edges from the EdgeShapes cell. Text enum cells are parsed by the enum mapper,
 * except Type, which goes through the flexible enum mapper. Writing runs the other way: references
 * become names, edges become node and shape lists, and the color becomes a '#'-prefixed hex
 * string.
 */
using System.Globalization;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.Conversion.Implementation.Helpers;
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
        /// <summary>
        /// Resolves names from the row to analysis objects: edge and internal nodes, the material
        /// and the thickness points.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        private readonly IFlexibleEnumMapper flexibleEnumMapper;
        /// <summary>
        /// Typed on StructuralPointConnection because surface member rows name their nodes, so the
        /// extractor uses the connections resolved in MapToAdm instead of building points from
        /// coordinates.
        /// </summary>
        private readonly ICurveExtractor<StructuralPointConnection> curveExtractor;
        /// <summary>
        /// Parses and writes the plain enum cells in both directions; only Type uses the flexible
        /// mapper.
        /// </summary>
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// All four services are stored as given; nothing here checks them for null.
        /// </summary>
        public StructuralSurfaceMemberMapper(IReferenceDictionary referenceDictionary, IFlexibleEnumMapper flexibleEnumMapper, ICurveExtractor<StructuralPointConnection> curveExtractor, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.flexibleEnumMapper = flexibleEnumMapper;
            this.curveExtractor = curveExtractor;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// Nodes, thickness points and material are looked up by name; the edges are rebuilt from
        /// the node names and edge shapes.
        /// </summary>
        public override StructuralSurfaceMember MapToAdm(ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralSurfaceMember excelObject)
        {
            // Node names are resolved before the edges are built because the extractor walks this
            // list in order. Each edge starts on the node where the previous one ended, and a last
            // edge that is one node short wraps to the first node. Example: nodes A;B;C;D with
            // shapes "Line;Line;Line;Line" give A-B, B-C, C-D and D-A.
            var nodes = ExcelNodesHelper.GetNodesToCore(excelObject.Nodes, referenceDictionary.GetReferenceObject<StructuralPointConnection>);
            // The thickness distribution string is parsed here and decides in
            // GetThicknessFromExcel which thickness values and points are read.
            return new StructuralSurfaceMember(excelObject.Id, excelObject.Name, curveExtractor.ExtractCurvesFromExcel(excelObject, nodes),
                referenceDictionary.GetReferenceObject<StructuralMaterial>(excelObject.Material),
                GetThicknessFromExcel(enumMapper.StringToEnum<SurfaceDistributionVarying>(excelObject.Thickness.Distribution), excelObject.Thickness))
            {
                // Color holds a hex string whose first character is dropped before parsing, so
                // "#FF0000" becomes 16711680. An empty or whitespace cell gives no color, and text
                // that is not hex after the first character throws.
                Type = flexibleEnumMapper.MapToAdm<Member2DType>(excelObject.Type),
                Alignment = enumMapper.StringToEnum<Member2DAlignment>(excelObject.Alignment),
                InternalNodes = ExcelNodesHelper.GetNodesToCore(excelObject.InternalNodes, referenceDictionary.GetReferenceObject<StructuralPointConnection>),
                Area = excelObject.Area,
                Layer = excelObject.Layer,
                LCSAdjustment = new LCSAdjustment<Member2DLCSType>(enumMapper.StringToEnum<Member2DLCSType>(excelObject.LCSAdjustmentLCS))
                {
                    Rotation = excelObject.LCSAdjustmentRotation,
                    X = excelObject.LCSAdjustmentX,
                    Y = excelObject.LCSAdjustmentY,
                    Z = excelObject.LCSAdjustmentZ
                },
                AnalysisEccentricityZ = excelObject.AnalysisEccentricityZ,
                StructuralEccentricityZ = excelObject.StructuralEccentricityZ,
                Shape = enumMapper.StringToEnum<Member2DShape>(excelObject.Shape),
                Behaviour = enumMapper.StringToEnum<Member2DBehaviour>(excelObject.Behaviour),
                Color = string.IsNullOrWhiteSpace(excelObject.Color) ? default(uint?) : uint.Parse(excelObject.Color.Substring(1), NumberStyles.HexNumber),
                ParentId = excelObject.ParentId
            };
        }

        /// <summary>
        /// Builds the analysis thickness from the row's distribution. Constant needs only the first
        /// value; surface varying needs three points and three values; every other distribution
        /// uses two points and two values. A missing value needed by the chosen case throws on
        /// Value.
        /// </summary>
        private MemberThickness<StructuralPointConnection> GetThicknessFromExcel(SurfaceDistributionVarying type, ExcelMemberThickness excelThickness)
        {
            // Only Constant and DirectionXY get their own form; any other distribution value falls
            // to the two-point form.
            switch (type)
            {
                case SurfaceDistributionVarying.Constant:
                    // Point names and the second and third values are ignored here, so they may be
                    // blank.
                    return new MemberThickness<StructuralPointConnection>(excelThickness.ThicknessFirst.Value);
                case SurfaceDistributionVarying.DirectionXY:
                    // Each point name is looked up separately, and all three thickness values must
                    // be present.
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
            // Thickness copies all three values and point names whatever the distribution; a
            // missing point gives a null name rather than throwing. Color is written in uppercase
            // hex with no padding, so 255 becomes "#FF", which reads back as 255 because MapToAdm
            // drops the first character. InternalNodes is written as names joined by ';', and an
            // empty list gives an empty string.
            return new ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralSurfaceMember()
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Type = flexibleEnumMapper.MapToExcel(analysisObject.Type),
                Material = analysisObject.Material.Name,
                Thickness = new ExcelMemberThickness() { Distribution = enumMapper.EnumToString(analysisObject.Thickness.Distribution), PointFirst =  analysisObject.Thickness.PointFirst?.Name, PointSecond = analysisObject.Thickness.PointSecond?.Name, PointThird = analysisObject.Thickness.PointThird?.Name, ThicknessFirst = analysisObject.Thickness.ThicknessFirst, ThicknessSecond = analysisObject.Thickness.ThicknessSecond, ThicknessThird = analysisObject.Thickness.ThicknessThird},
                Alignment = enumMapper.EnumToString(analysisObject.Alignment),
                Nodes = analysisObject.Edges.GetNodesListFromCurves(),
                InternalNodes = string.Join(";", analysisObject.InternalNodes.Select(iNode => iNode.Name)),
                EdgeShapes = analysisObject.Edges.GetShapesListFromCurves(),
                Area = analysisObject.Area,
                Layer = analysisObject.Layer,
                LCSAdjustmentLCS = enumMapper.EnumToString(analysisObject.LCSAdjustment.LCS),
                LCSAdjustmentRotation = analysisObject.LCSAdjustment.Rotation,
                LCSAdjustmentX = analysisObject.LCSAdjustment.X,
                LCSAdjustmentY = analysisObject.LCSAdjustment.Y,
                LCSAdjustmentZ = analysisObject.LCSAdjustment.Z,
                AnalysisEccentricityZ = analysisObject.AnalysisEccentricityZ,
                StructuralEccentricityZ = analysisObject.StructuralEccentricityZ,
                Shape = enumMapper.EnumToString(analysisObject.Shape),
                Behaviour = enumMapper.EnumToString(analysisObject.Behaviour),
                Color = analysisObject.Color != null ? $"#{analysisObject.Color.Value:X}" : null,
                ParentId = analysisObject.ParentId,
            };
        }
    }
}
