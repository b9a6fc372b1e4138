/*
 * Converts surface loads between analysis-model objects and workbook rows. MapToAdm resolves the
 * load case once, then picks the constructor by whether the region reference cell is filled,
 * resolving either the member or the region by name, and afterwards sets the enum properties
 * through guards so an empty result fails naming its column. MapToExcel first rejects loads tied
 * to a distribution, then writes the member name for both whole-member and region loads, so a row
 * it writes carries the reference MapToAdm uses to choose the constructor.
 */
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    /// <summary>
    /// Mapper between StructuralSurfaceAction (ADM) and ExcelStructuralSurfaceAction (Excel) types
    /// </summary>
    public sealed class StructuralSurfaceActionMapper : ObjectMapperForTypeBase<StructuralSurfaceAction, ExcelStructuralSurfaceAction>
    {
        /// <summary>
        /// Resolves the load case, member and region names of a row to analysis-model objects.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        private readonly IFlexibleEnumMapper flexibleEnumMapper;
        private readonly IEnumMapper enumMapper;

        /// <inheritdoc />
        public StructuralSurfaceActionMapper(IReferenceDictionary referenceDictionary, IFlexibleEnumMapper flexibleEnumMapper, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.flexibleEnumMapper = flexibleEnumMapper;
            this.enumMapper = enumMapper;
        }

        /// <inheritdoc />
        public override StructuralSurfaceAction MapToAdm(ExcelStructuralSurfaceAction excelObject)
        {
            // Resolved before the branch so both constructors share the same load case object.
            var loadCase = referenceDictionary.GetReferenceObject<StructuralLoadCase>(nameOfObject: excelObject.LoadCase);

            // The workbook has no force action column: a row naming a member region is a region
            // load, any other row a load on the whole member. It has no column for distributions.
            var analysisObject = excelObject.Member2DRegionReference == null
                ? new StructuralSurfaceAction(
                    id: excelObject.Id,
                    name: excelObject.Name,
                    value: Guard.IsNotNull(excelObject.Value, nameof(excelObject.Value)).Value,
                    surfaceMember: referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(nameOfObject: excelObject.Member2DReference),
                    loadCase: loadCase)
                : new StructuralSurfaceAction(
                    id: excelObject.Id,
                    name: excelObject.Name,
                    value: Guard.IsNotNull(excelObject.Value, nameof(excelObject.Value)).Value,
                    region: referenceDictionary.GetReferenceObject<StructuralSurfaceMemberRegion>(nameOfObject: excelObject.Member2DRegionReference),
                    loadCase: loadCase);

            // A null from the enum mapper fails the guard with the column name instead of throwing
            // at .Value. The guarded properties are set after construction because the
            // constructors take only id, name, value, target and load case.
            analysisObject.Direction = Guard.IsNotNull(enumMapper.StringToEnum<ActionDirection?>(excelObject.Direction), nameof(excelObject.Direction)).Value;
            // Type goes through the flexible mapper and has no guard here.
            analysisObject.Type = flexibleEnumMapper.MapToAdm<ModelExchanger.AnalysisDataModel.Enums.ActionLoadType>(excelObject.Type);
            // Surface loads use the CoordinateSystem enum, not the free-load coordinate system
            // enum.
            analysisObject.CoordinateSystem = Guard.IsNotNull(enumMapper.StringToEnum<CoordinateSystem?>(excelObject.CoordinateSystem), nameof(excelObject.CoordinateSystem)).Value;
            analysisObject.Location = Guard.IsNotNull(enumMapper.StringToEnum<Location?>(excelObject.Location), nameof(excelObject.Location)).Value;
            // Copied unchanged, as MapToExcel writes it back unchanged.
            analysisObject.ParentId = excelObject.ParentId;

            return analysisObject;
        }

        /// <inheritdoc />
        public override ExcelStructuralSurfaceAction MapToExcel(StructuralSurfaceAction analysisObject)
        {
            // The workbook has no column naming a surface action distribution.
            if (analysisObject.Member2DDistributionReference != null)
            {
                // Thrown before any row is built, so no partial row is returned for such a load.
                throw new ExcelObjectMapperException($"The workbook has no column for the distribution of surface action {analysisObject.Name}.");
            }

            // Round trip example: a region load has no member reference, so the ?? takes the
            // region's member name and the region name is filled, and MapToAdm reading that row
            // takes the region branch; a whole-member load writes its own member name and a null
            // region reference, which MapToAdm reads as a member load.
            var excel = new ExcelStructuralSurfaceAction
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Direction = enumMapper.EnumToString(analysisObject.Direction),
                Type = flexibleEnumMapper.MapToExcel(analysisObject.Type),
                Value = analysisObject.Value,
                // A region load names the member the region lies in, which the workbook requires.
                Member2DReference = analysisObject.Member2DReference?.Name ?? analysisObject.Member2DRegionReference?.Member2D.Name,
                Member2DRegionReference = analysisObject.Member2DRegionReference?.Name,
                LoadCase = analysisObject.LoadCase.Name,
                CoordinateSystem = enumMapper.EnumToString(analysisObject.CoordinateSystem),
                Location = enumMapper.EnumToString(analysisObject.Location),
                ParentId = analysisObject.ParentId
            };

            // The row holds no distribution column, matching the check at the top of this method.
            return excel;
        }
    }
}
