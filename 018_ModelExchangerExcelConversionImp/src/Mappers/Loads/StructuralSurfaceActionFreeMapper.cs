using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.Conversion.Contracts.AnalysisObjectConverters.General;
using ModelExchanger.Excel.Conversion.Contracts.AnalysisObjectConverters.Loads;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Extensions;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    /// <summary>
    /// Mapper between StructuralSurfaceActionFree (ADM) and ExcelStructuralSurfaceActionFree (Excel) types
    /// </summary>
    public sealed class StructuralSurfaceActionFreeMapper : ObjectMapperForTypeBase<StructuralSurfaceActionFree, ExcelStructuralSurfaceActionFree>
    {
        private readonly IReferenceDictionary referenceDictionary;
        private readonly ICurveExtractor<Coordinate> curveExtractor;
        private readonly IFlexibleEnumMapper flexibleEnumMapper;
        /// <summary>
        /// The ADM-direction resolver needs the flattened curve coordinates as well as the Excel
        /// row, while the Excel-direction one works from the ADM object alone.
        /// </summary>
        private readonly IStructuralSurfaceActionFreeLoadDefinitionConverter structuralSurfaceActionFreeLoadDefinitionResolver;
        private readonly IExcelStructuralSurfaceActionFreeLoadDefinitionConverter excelStructuralSurfaceActionFreeLoadDefinitionResolver;
        private readonly IValidityConverter validityConverter;

        /// <inheritdoc />
        public StructuralSurfaceActionFreeMapper(IReferenceDictionary referenceDictionary, ICurveExtractor<Coordinate> curveExtractor, IFlexibleEnumMapper flexibleEnumMapper, IStructuralSurfaceActionFreeLoadDefinitionConverter structuralSurfaceActionFreeLoadDefinitionResolver, IExcelStructuralSurfaceActionFreeLoadDefinitionConverter excelStructuralSurfaceActionFreeLoadDefinitionResolver, IValidityConverter validityConverter)
        {
            this.referenceDictionary = referenceDictionary;
            this.curveExtractor = curveExtractor;
            this.flexibleEnumMapper = flexibleEnumMapper;
            this.structuralSurfaceActionFreeLoadDefinitionResolver = structuralSurfaceActionFreeLoadDefinitionResolver;
            this.excelStructuralSurfaceActionFreeLoadDefinitionResolver = excelStructuralSurfaceActionFreeLoadDefinitionResolver;
            this.validityConverter = validityConverter;
        }

        /// <inheritdoc />
        public override StructuralSurfaceActionFree MapToAdm(ExcelStructuralSurfaceActionFree excelObject)
        {
            // Curves are extracted once and reused, both for the constructor and for the flattened
            // coordinate array the load definition resolver needs, so the two always see the same
            // geometry.
            var curves = curveExtractor.ExtractCurvesFromExcel(excelObject);

            // The load case must already be registered in the reference dictionary; resolution
            // happens here, before any of the optional properties are set.
            return new StructuralSurfaceActionFree(
                id: excelObject.Id,
                name: excelObject.Name,
                loadCase: referenceDictionary.GetReferenceObject<StructuralLoadCase>(reference: excelObject.LoadCase),
                curves: curves,
                loadDefinition: structuralSurfaceActionFreeLoadDefinitionResolver.Resolve(excelObject, curves.GetFlattenListCoordinatesFromCurve().ToArray()))
            {
                // These nullable Excel values are unwrapped with .Value and no guard, so an empty
                // cell throws InvalidOperationException rather than a named guard failure.
                CoordinateSystem = excelObject.CoordinateSystem.Value,
                Direction = excelObject.Direction.Value,
                LocalZDirection = excelObject.LocalZDirection.Value,
                Location = excelObject.Location.Value,
                Type = flexibleEnumMapper.MapToAdm<ModelExchanger.AnalysisDataModel.Enums.ActionLoadType>(excelObject.Type),
                ValidityFrom = excelObject.ValidityFrom,
                ValidityTo = excelObject.ValidityTo,
                Validity = validityConverter.ToADM(excelObject.Validity)
            };
        }

        /// <inheritdoc />
        public override ExcelStructuralSurfaceActionFree MapToExcel(StructuralSurfaceActionFree analysisObject)
        {
            // X, Y and Z are taken as three separate passes over the same curves, so index i in
            // each array describes the same point; the Cast to Length? only matches the Excel
            // column types.
            var excel = new ExcelStructuralSurfaceActionFree
            {
                Name = analysisObject.Name,
                Direction = analysisObject.Direction,
                Type = flexibleEnumMapper.MapToExcel(analysisObject.Type),
                Distribution = analysisObject.LoadDefinition.Distribution,
                Q = excelStructuralSurfaceActionFreeLoadDefinitionResolver.Resolve(analysisObject),
                LoadCase = analysisObject.LoadCase.Name,
                CoordinatesX = analysisObject.Curves.GetListCoordinatesFromCurve(coordinate => coordinate.X).Cast<Length?>().ToArray(),
                CoordinatesY = analysisObject.Curves.GetListCoordinatesFromCurve(coordinate => coordinate.Y).Cast<Length?>().ToArray(),
                CoordinatesZ = analysisObject.Curves.GetListCoordinatesFromCurve(coordinate => coordinate.Z).Cast<Length?>().ToArray(),
                EdgeShapes = analysisObject.Curves.ExtractSegments().ToArray(),
                CoordinateSystem = analysisObject.CoordinateSystem,
                Location = analysisObject.Location,
                Id = analysisObject.Id,
                ValidityFrom = analysisObject.ValidityFrom,
                ValidityTo = analysisObject.ValidityTo,
                Validity = validityConverter.ToExcel(analysisObject.Validity),
                LocalZDirection = analysisObject.LocalZDirection
            };

            return excel;
        }
    }
}
