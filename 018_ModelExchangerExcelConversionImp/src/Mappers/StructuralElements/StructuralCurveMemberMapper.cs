using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using System.Linq;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    /// <summary>
    /// Exports a curve member to a spreadsheet row. Import is not implemented in this class.
    /// </summary>
    public sealed class StructuralCurveMemberMapper : ObjectMapperForTypeBase<StructuralCurveMember, ExcelStructuralCurveMember>
    {
        private readonly IReferenceDictionary referenceDictionary;
        private readonly IFlexibleEnumMapper flexibleEnumMapper;
        private readonly ICurveExtractor<StructuralPointConnection> curveExtractor;

        public StructuralCurveMemberMapper(IReferenceDictionary referenceDictionary, IFlexibleEnumMapper flexibleEnumMapper, ICurveExtractor<StructuralPointConnection> curveExtractor)
        {
            this.referenceDictionary = referenceDictionary;
            this.flexibleEnumMapper = flexibleEnumMapper;
            this.curveExtractor = curveExtractor;
        }

        public override ExcelStructuralCurveMember MapToExcel(StructuralCurveMember analysisObject)
        {
            var excelObject = new ExcelStructuralCurveMember
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Type = flexibleEnumMapper.MapToExcel(analysisObject.Type),
                CrossSection = analysisObject.CrossSection.Name,
                ArbitraryDefinition = analysisObject.ArbitraryDefinition?.Name,
                Nodes = analysisObject.Curves.GetNodesNamesListFromCurves(),
                Segments = analysisObject.Curves.ExtractSegments().ToArray(),
                InternalNodes = analysisObject.InternalNodes.Select(iNode => iNode.Name).ToArray(),
                Length = analysisObject.Length,
                LCSAdjustmentLCS = analysisObject.LCSAdjustment.LCS,
                LCSAdjustmentRotation = analysisObject.LCSAdjustment.Rotation,
                LCSAdjustmentX = analysisObject.LCSAdjustment.X,
                LCSAdjustmentY = analysisObject.LCSAdjustment.Y,
                LCSAdjustmentZ = analysisObject.LCSAdjustment.Z,
                SystemLine = analysisObject.SystemLine,
                StructuralEccentricityYBegin = analysisObject.StructuralEccentricityYBegin,
                StructuralEccentricityZBegin = analysisObject.StructuralEccentricityZBegin,
                StructuralEccentricityYEnd = analysisObject.StructuralEccentricityYEnd,
                StructuralEccentricityZEnd = analysisObject.StructuralEccentricityZEnd,
                AnalysisEccentricityYBegin = analysisObject.AnalysisEccentricityYBegin,
                AnalysisEccentricityZBegin = analysisObject.AnalysisEccentricityZBegin,
                AnalysisEccentricityYEnd = analysisObject.AnalysisEccentricityYEnd,
                AnalysisEccentricityZEnd = analysisObject.AnalysisEccentricityZEnd,
                Layer = analysisObject.Layer,
                Behaviour = analysisObject.Behaviour,
                Color = analysisObject.Color == null ? null : $"#{analysisObject.Color.Value:X}",
                ParentId = analysisObject.ParentId
            };
            return excelObject;
        }
    }
}
