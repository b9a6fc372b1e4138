namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    using System.Linq;
    using GarveNor.Mappers;
    using ModelExchanger.AnalysisDataModel.Extensions;
    using ModelExchanger.AnalysisDataModel.StructuralElements;
    using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
    using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Extensions;
    using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
    using UnitsNet;

    /// <summary>
    /// Maps a slab rib to its spreadsheet row; only the analysis-to-sheet direction is defined in
    /// this class.
    /// </summary>
    public sealed class StructuralCurveMemberRibMapper : ObjectMapperForTypeBase<StructuralCurveMemberRib, ExcelStructuralCurveMemberRib>
    {
        private readonly IReferenceDictionary referenceDictionary;
        private readonly ICurveExtractor<StructuralPointConnection> curveExtractor;

        private static readonly Length defaultLength = Length.FromMillimeters(500);
        private static readonly double defaultNumber = 5;

        public StructuralCurveMemberRibMapper(IReferenceDictionary referenceDictionary, ICurveExtractor<StructuralPointConnection> curveExtractor)
        {
            this.referenceDictionary = referenceDictionary;
            this.curveExtractor = curveExtractor;
        }

        public override ExcelStructuralCurveMemberRib MapToExcel(StructuralCurveMemberRib analysisObject)
        {
            var excelRib = new ExcelStructuralCurveMemberRib();

            excelRib.Id = analysisObject.Id;
            excelRib.Name = analysisObject.Name;
            excelRib.Member2D = analysisObject.Member2D.Name;
            excelRib.CrossSection = analysisObject.CrossSection.Name;
            excelRib.Nodes = analysisObject.Curves.GetNodesNamesListFromCurves();
            excelRib.Segments = analysisObject.Curves.ExtractSegments().ToArray();
            excelRib.InternalNodes = analysisObject.InternalNodes.Select(iNode => iNode.Name).ToArray();
            excelRib.Length = analysisObject.Length;
            excelRib.Alignment = analysisObject.Alignment;
            excelRib.EccentricityEz = analysisObject.EccentricityEz;
            excelRib.TypeOfConnection = analysisObject.TypeOfConnection;
            excelRib.Position = analysisObject.Position;
            excelRib.Layer = analysisObject.Layer;
            excelRib.Behaviour = analysisObject.Behaviour;
            excelRib.EffectiveWidth = analysisObject.EffectiveWidth;

            // With automatic effective width the column carries the automatic setting, otherwise
            // the explicit length, so the cell type depends on EffectiveWidth. The same rule
            // applies to the three widths below.
            excelRib.WidthLeftForCheck = analysisObject.EffectiveWidth == ModelExchanger.AnalysisDataModel.Enums.RibWidth.NumberOfThickness ?
                analysisObject.WidthLeftForCheck : (object)analysisObject.WidthLeftForCheckLength;

            excelRib.WidthLeftForForces = analysisObject.EffectiveWidth == ModelExchanger.AnalysisDataModel.Enums.RibWidth.NumberOfThickness ?
                analysisObject.WidthLeftForForces : (object)analysisObject.WidthLeftForForcesLength;

            excelRib.WidthRightForCheck = analysisObject.EffectiveWidth == ModelExchanger.AnalysisDataModel.Enums.RibWidth.NumberOfThickness ?
                analysisObject.WidthRightForCheck : (object)analysisObject.WidthRightForCheckLength;

            excelRib.WidthRightForForces = analysisObject.EffectiveWidth == ModelExchanger.AnalysisDataModel.Enums.RibWidth.NumberOfThickness ?
                analysisObject.WidthRightForForces : (object)analysisObject.WidthRightForForcesLength;

            // Colour is written as "#" plus uppercase hex with no zero padding, e.g. 0xFF00
            // becomes "#FF00"; a null colour leaves the cell empty.
            excelRib.Color = analysisObject.Color == null ? (string)null : $"#{analysisObject.Color.Value:X}";
            excelRib.ParentId = analysisObject.ParentId;

            return excelRib;
        }
    }
}
