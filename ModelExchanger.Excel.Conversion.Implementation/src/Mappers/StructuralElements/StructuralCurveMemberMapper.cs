/*
 * Converts a curve member between a spreadsheet row and the analysis model. On import, nodes,
 * cross-section, arbitrary definition and internal nodes are resolved by name through the
 * reference dictionary, and the curve extractor rebuilds the curves from the row and the nodes.
 * The type goes through the flexible enum mapper, and the other enum cells go through the plain
 * enum mapper. Export reverses these steps and writes the colour as a hexadecimal string that the
 * import parses back.
 */
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.Excel.Conversion.Implementation.Helpers;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using System.Globalization;
using System.Linq;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    /// <summary>
    /// Maps a curve member to and from its spreadsheet row.
    /// </summary>
    public sealed class StructuralCurveMemberMapper : ObjectMapperForTypeBase<StructuralCurveMember, ExcelStructuralCurveMember>
    {
        /// <summary>
        /// Resolves node, cross-section and arbitrary definition names to model objects.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Handles only the member type, in both directions.
        /// </summary>
        private readonly IFlexibleEnumMapper flexibleEnumMapper;
        private readonly ICurveExtractor<StructuralPointConnection> curveExtractor;
        /// <summary>
        /// Converts the LCS, system line and behaviour cells.
        /// </summary>
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// Stores the four collaborators as given, with no null checks.
        /// </summary>
        public StructuralCurveMemberMapper(IReferenceDictionary referenceDictionary, IFlexibleEnumMapper flexibleEnumMapper, ICurveExtractor<StructuralPointConnection> curveExtractor, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.flexibleEnumMapper = flexibleEnumMapper;
            this.curveExtractor = curveExtractor;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// Nodes, cross-section and arbitrary definition are looked up by name, so they must be
        /// mapped before the member; the curves are rebuilt from the node names and segments.
        /// </summary>
        public override StructuralCurveMember MapToAdm(ExcelStructuralCurveMember excelObject)
        {
            // Node names from the Nodes cell are resolved here; the resulting list goes to the
            // curve extractor, and the internal nodes below go through the same helper.
            var nodes = ExcelNodesHelper.GetNodesToCore(excelObject.Nodes, referenceDictionary.GetReferenceObject<StructuralPointConnection>);
            // An empty ArbitraryDefinition cell gives a null definition without a lookup, while
            // the cross-section is always looked up. The colour is null for a blank or whitespace
            // cell. Otherwise its first character is dropped and the rest is read as hexadecimal,
            // so "#FF0000" becomes 16711680. The first character is dropped whatever it is, so the
            // cell must start with a prefix such as #.
            return new StructuralCurveMember(excelObject.Id, excelObject.Name, curveExtractor.ExtractCurvesFromExcel(excelObject, nodes),
                referenceDictionary.GetDerivedReferenceObject<StructuralCrossSection>(excelObject.CrossSection))
            {
                Type = flexibleEnumMapper.MapToAdm<Member1DType>(excelObject.Type),
                ArbitraryDefinition = excelObject.ArbitraryDefinition == null ? null : referenceDictionary.GetReferenceObject<StructuralCurveMemberVarying>(excelObject.ArbitraryDefinition),
                InternalNodes = ExcelNodesHelper.GetNodesToCore(excelObject.InternalNodes, referenceDictionary.GetReferenceObject<StructuralPointConnection>),
                Length = excelObject.Length,
                LCSAdjustment = new LCSAdjustment<CurveLCSType>(enumMapper.StringToEnum<CurveLCSType>(excelObject.LCSAdjustmentLCS))
                {
                    Rotation = excelObject.LCSAdjustmentRotation,
                    X = excelObject.LCSAdjustmentX,
                    Y = excelObject.LCSAdjustmentY,
                    Z = excelObject.LCSAdjustmentZ
                },
                SystemLine = enumMapper.StringToEnum<CurveAlignment>(excelObject.SystemLine),
                StructuralEccentricityYBegin = excelObject.StructuralEccentricityYBegin,
                StructuralEccentricityZBegin = excelObject.StructuralEccentricityZBegin,
                StructuralEccentricityYEnd = excelObject.StructuralEccentricityYEnd,
                StructuralEccentricityZEnd = excelObject.StructuralEccentricityZEnd,
                AnalysisEccentricityYBegin = excelObject.AnalysisEccentricityYBegin,
                AnalysisEccentricityZBegin = excelObject.AnalysisEccentricityZBegin,
                AnalysisEccentricityYEnd = excelObject.AnalysisEccentricityYEnd,
                AnalysisEccentricityZEnd = excelObject.AnalysisEccentricityZEnd,
                Layer = excelObject.Layer,
                Behaviour = enumMapper.StringToEnum<CurveBehaviour>(excelObject.Behaviour),
                Color = string.IsNullOrWhiteSpace(excelObject.Color) ? default(uint?) : uint.Parse(excelObject.Color.Substring(1), NumberStyles.HexNumber),
                ParentId = excelObject.ParentId
            };
        }

        /// <summary>
        /// CrossSection is read without a null check, whereas ArbitraryDefinition is optional and
        /// written as null when absent. Internal node names are joined with semicolons. The colour
        /// is written as # plus uppercase hexadecimal with no padding. So 16711680 gives "#FF0000",
        /// but 255 gives "#FF", which the import reads back as 255.
        /// </summary>
        public override ExcelStructuralCurveMember MapToExcel(StructuralCurveMember analysisObject)
        {
            var excelObject = new ExcelStructuralCurveMember
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Type = flexibleEnumMapper.MapToExcel(analysisObject.Type),
                CrossSection = analysisObject.CrossSection.Name,
                ArbitraryDefinition = analysisObject.ArbitraryDefinition?.Name,
                Nodes = analysisObject.Curves.GetNodesListFromCurves(),
                Segments = analysisObject.Curves.GetShapesListFromCurves(),
                InternalNodes = string.Join(";", analysisObject.InternalNodes.Select(iNode => iNode.Name)),
                Length = analysisObject.Length,
                LCSAdjustmentLCS = enumMapper.EnumToString(analysisObject.LCSAdjustment.LCS),
                LCSAdjustmentRotation = analysisObject.LCSAdjustment.Rotation,
                LCSAdjustmentX = analysisObject.LCSAdjustment.X,
                LCSAdjustmentY = analysisObject.LCSAdjustment.Y,
                LCSAdjustmentZ = analysisObject.LCSAdjustment.Z,
                SystemLine = enumMapper.EnumToString(analysisObject.SystemLine),
                StructuralEccentricityYBegin = analysisObject.StructuralEccentricityYBegin,
                StructuralEccentricityZBegin = analysisObject.StructuralEccentricityZBegin,
                StructuralEccentricityYEnd = analysisObject.StructuralEccentricityYEnd,
                StructuralEccentricityZEnd = analysisObject.StructuralEccentricityZEnd,
                AnalysisEccentricityYBegin = analysisObject.AnalysisEccentricityYBegin,
                AnalysisEccentricityZBegin = analysisObject.AnalysisEccentricityZBegin,
                AnalysisEccentricityYEnd = analysisObject.AnalysisEccentricityYEnd,
                AnalysisEccentricityZEnd = analysisObject.AnalysisEccentricityZEnd,
                Layer = analysisObject.Layer,
                Behaviour = enumMapper.EnumToString(analysisObject.Behaviour),
                Color = analysisObject.Color == null ? null : $"#{analysisObject.Color.Value:X}",
                ParentId = analysisObject.ParentId
            };
            return excelObject;
        }
    }
}
