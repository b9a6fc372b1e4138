/*
 * Converts a slab rib between its spreadsheet row and the analysis model, in both directions.
 * MapToAdm turns the names in the row into model objects through the reference dictionary (nodes,
 * cross-section and 2D member), builds the curves with the curve extractor and parses the text
 * cells into enums with the enum mapper. MapToExcel writes the same objects back as names, node
 * and segment lists and enum text. In both directions EffectiveWidth decides whether the four
 * width cells hold plain numbers of thicknesses or lengths. In the model, the width set of the
 * other kind stays null.
 */
namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    using System.Globalization;
    using System.Linq;
    using GarveNor.Mappers;
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Extensions;
    using ModelExchanger.AnalysisDataModel.Libraries;
    using ModelExchanger.AnalysisDataModel.StructuralElements;
    using ModelExchanger.Excel.Conversion.Implementation.Helpers;
    using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
    using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Extensions;
    using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
    using UnitsNet;

    /// <summary>
    /// Maps a slab rib to and from its spreadsheet row.
    /// </summary>
    public sealed class StructuralCurveMemberRibMapper : ObjectMapperForTypeBase<StructuralCurveMemberRib, ExcelStructuralCurveMemberRib>
    {
        /// <summary>
        /// Looks up node, cross-section and 2D member names as model objects while reading a row;
        /// MapToExcel writes names straight from the objects and does not use it.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Builds the rib's curves from the row together with the nodes already resolved from it.
        /// </summary>
        private readonly ICurveExtractor<StructuralPointConnection> curveExtractor;
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// Fallback for a length-type width cell that is empty or does not hold a Length.
        /// </summary>
        private static readonly Length defaultLength = Length.FromMillimeters(500);
        /// <summary>
        /// Fallback number of thicknesses, used the same way when EffectiveWidth is
        /// NumberOfThickness.
        /// </summary>
        private static readonly double defaultNumber = 5;

        public StructuralCurveMemberRibMapper(IReferenceDictionary referenceDictionary, ICurveExtractor<StructuralPointConnection> curveExtractor, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.curveExtractor = curveExtractor;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// The widths are numbers of thicknesses or lengths, as EffectiveWidth says; an empty
        /// width cell gets the default (5 thicknesses or 500 mm) and the other kind stays null.
        /// </summary>
        public override StructuralCurveMemberRib MapToAdm(ExcelStructuralCurveMemberRib excelObject)
        {
            // Nodes are resolved first because the curve extractor needs them inside the
            // constructor call below.
            var nodes = ExcelNodesHelper.GetNodesToCore(excelObject.Nodes, referenceDictionary.GetReferenceObject<StructuralPointConnection>);
            // The colour cell drops its first character and parses the rest as hex, so "#FF00"
            // gives 65280; an empty or blank cell gives null.
            var rib = new StructuralCurveMemberRib(excelObject.Id, excelObject.Name, curveExtractor.ExtractCurvesFromExcel(excelObject, nodes),
                referenceDictionary.GetDerivedReferenceObject<StructuralCrossSection>(excelObject.CrossSection),
                referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(excelObject.Member2D))
            {
                InternalNodes = ExcelNodesHelper.GetNodesToCore(excelObject.InternalNodes, referenceDictionary.GetReferenceObject<StructuralPointConnection>),
                Alignment = enumMapper.StringToEnum<RibAlignment>(excelObject.Alignment),
                EccentricityEz = excelObject.EccentricityEz,
                TypeOfConnection = enumMapper.StringToEnum<TypeOfConnection>(excelObject.TypeOfConnection),
                Position = enumMapper.StringToEnum<RibShape>(excelObject.Position),
                Layer = excelObject.Layer,
                Behaviour = enumMapper.StringToEnum<CurveBehaviour>(excelObject.Behaviour),
                EffectiveWidth = enumMapper.StringToEnum<RibWidth>(excelObject.EffectiveWidth),
                Color = string.IsNullOrWhiteSpace(excelObject.Color) ? default(uint?) : uint.Parse(excelObject.Color.Substring(1), NumberStyles.HexNumber),
                ParentId = excelObject.ParentId
            };
            // An empty Length cell leaves Length as the constructor set it rather than writing a
            // zero.
            if (excelObject.Length.HasValue)
            {
                rib.Length = excelObject.Length.Value;
            }

            // Because `as` yields null for a cell of the other kind, a mismatched cell falls back
            // to the default just like an empty one. For example, with NumberOfThickness a left
            // check cell of 3.0 gives 3 and an empty right cell gives 5, while all four Length
            // properties stay null. With any other EffectiveWidth, a 300 mm cell gives 300 mm and
            // a cell holding 3.0 gives 500 mm.
            var numberOfThickness = rib.EffectiveWidth == RibWidth.NumberOfThickness;
            rib.WidthLeftForCheck = numberOfThickness ? excelObject.WidthLeftForCheck as double? ?? defaultNumber : (double?)null;
            rib.WidthRightForCheck = numberOfThickness ? excelObject.WidthRightForCheck as double? ?? defaultNumber : (double?)null;
            rib.WidthLeftForForces = numberOfThickness ? excelObject.WidthLeftForForces as double? ?? defaultNumber : (double?)null;
            rib.WidthRightForForces = numberOfThickness ? excelObject.WidthRightForForces as double? ?? defaultNumber : (double?)null;
            rib.WidthLeftForCheckLength = numberOfThickness ? (Length?)null : excelObject.WidthLeftForCheck as Length? ?? defaultLength;
            rib.WidthRightForCheckLength = numberOfThickness ? (Length?)null : excelObject.WidthRightForCheck as Length? ?? defaultLength;
            rib.WidthLeftForForcesLength = numberOfThickness ? (Length?)null : excelObject.WidthLeftForForces as Length? ?? defaultLength;
            rib.WidthRightForForcesLength = numberOfThickness ? (Length?)null : excelObject.WidthRightForForces as Length? ?? defaultLength;
            return rib;
        }

        /// <summary>
        /// Member2D and CrossSection are written by name, so both must be set on the rib; the
        /// curves become separate node and segment lists.
        /// </summary>
        public override ExcelStructuralCurveMemberRib MapToExcel(StructuralCurveMemberRib analysisObject)
        {
            var excelRib = new ExcelStructuralCurveMemberRib();

            excelRib.Id = analysisObject.Id;
            excelRib.Name = analysisObject.Name;
            excelRib.Member2D = analysisObject.Member2D.Name;
            excelRib.CrossSection = analysisObject.CrossSection.Name;
            excelRib.Nodes = analysisObject.Curves.GetNodesListFromCurves();
            excelRib.Segments = analysisObject.Curves.GetShapesListFromCurves();
            // Internal node names are joined with ";": nodes N1 and N2 give "N1;N2", and an empty
            // list gives an empty string.
            excelRib.InternalNodes = string.Join(";", analysisObject.InternalNodes.Select(iNode => iNode.Name));
            excelRib.Length = analysisObject.Length;
            excelRib.Alignment = enumMapper.EnumToString(analysisObject.Alignment);
            excelRib.EccentricityEz = analysisObject.EccentricityEz;
            excelRib.TypeOfConnection = enumMapper.EnumToString(analysisObject.TypeOfConnection);
            excelRib.Position = enumMapper.EnumToString(analysisObject.Position);
            excelRib.Layer = analysisObject.Layer;
            excelRib.Behaviour = enumMapper.EnumToString(analysisObject.Behaviour);
            excelRib.EffectiveWidth = enumMapper.EnumToString(analysisObject.EffectiveWidth);

            // With automatic effective width the column carries the automatic setting, otherwise
            // the explicit length, so the cell type depends on EffectiveWidth. The same rule
            // applies to the three widths below.
            excelRib.WidthLeftForCheck = analysisObject.EffectiveWidth == ModelExchanger.AnalysisDataModel.Enums.RibWidth.NumberOfThickness ?
                analysisObject.WidthLeftForCheck : (object)analysisObject.WidthLeftForCheckLength;

            // Each width cell receives a boxed double? or Length?, so its type follows
            // EffectiveWidth and MapToAdm reads it back with the matching `as` test.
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
