/*
 * Converts free surface loads between analysis-model objects and workbook rows, in both
 * directions. MapToAdm extracts the curves from the row first, then hands the row and the
 * flattened curve coordinates to the ADM-side load-definition converter, resolves the load case by
 * name and maps the enum columns. MapToExcel does the reverse: it splits the curves into per-axis
 * coordinate arrays and edge shapes, and lets the Excel-side converter produce the Q column. Each
 * direction has its own injected load-definition converter, so the two must agree on the layout of
 * the Q values for a round trip to reproduce the load.
 */
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Subtypes;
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
        /// <summary>
        /// Resolves the load case named in a row to the analysis-model object of that name.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        private readonly ICurveExtractor<Coordinate> curveExtractor;
        private readonly IFlexibleEnumMapper flexibleEnumMapper;
        /// <summary>
        /// Used only by MapToAdm to build the load definition from the row and the curve
        /// coordinates.
        /// </summary>
        private readonly IStructuralSurfaceActionFreeLoadDefinitionConverter structuralSurfaceActionFreeLoadDefinitionResolver;
        /// <summary>
        /// Used only by MapToExcel to turn the analysis object's load definition into the Q column.
        /// </summary>
        private readonly IExcelStructuralSurfaceActionFreeLoadDefinitionConverter excelStructuralSurfaceActionFreeLoadDefinitionResolver;
        private readonly IValidityConverter validityConverter;
        private readonly IEnumMapper enumMapper;

        /// <inheritdoc />
        public StructuralSurfaceActionFreeMapper(IReferenceDictionary referenceDictionary, ICurveExtractor<Coordinate> curveExtractor, IFlexibleEnumMapper flexibleEnumMapper, IStructuralSurfaceActionFreeLoadDefinitionConverter structuralSurfaceActionFreeLoadDefinitionResolver, IExcelStructuralSurfaceActionFreeLoadDefinitionConverter excelStructuralSurfaceActionFreeLoadDefinitionResolver, IValidityConverter validityConverter, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.curveExtractor = curveExtractor;
            this.flexibleEnumMapper = flexibleEnumMapper;
            this.structuralSurfaceActionFreeLoadDefinitionResolver = structuralSurfaceActionFreeLoadDefinitionResolver;
            this.excelStructuralSurfaceActionFreeLoadDefinitionResolver = excelStructuralSurfaceActionFreeLoadDefinitionResolver;
            this.validityConverter = validityConverter;
            this.enumMapper = enumMapper;
        }

        /// <inheritdoc />
        public override StructuralSurfaceActionFree MapToAdm(ExcelStructuralSurfaceActionFree excelObject)
        {
            // The curves are extracted once and used twice, as the load's geometry and, flattened,
            // as the converter's input, so the load definition is computed from exactly the points
            // stored on the object.
            var curves = curveExtractor.ExtractCurvesFromExcel(excelObject, null);

            // Id, name, load case, curves and load go through the constructor; the enum properties
            // are assigned in the initializer after construction.
            return new StructuralSurfaceActionFree(
                id: excelObject.Id,
                name: excelObject.Name,
                loadCase: referenceDictionary.GetReferenceObject<StructuralLoadCase>(nameOfObject: excelObject.LoadCase),
                curves: curves,
                load: structuralSurfaceActionFreeLoadDefinitionResolver.Resolve(excelObject, curves.GetFlattenListCoordinatesFromCurve().ToArray()))
            {
                // These Excel values are unwrapped with .Value and no guard, so an empty cell throws
                // InvalidOperationException rather than a named guard failure. The workbook has no
                // columns for the local Z direction and the validity, so they keep their defaults.
                CoordinateSystem = enumMapper.StringToEnum<FreeLoadCoordinateSystem?>(excelObject.CoordinateSystem).Value,
                Direction = enumMapper.StringToEnum<ActionDirection?>(excelObject.Direction).Value,
                Location = enumMapper.StringToEnum<Location?>(excelObject.Location).Value,
                Type = flexibleEnumMapper.MapToAdm<ModelExchanger.AnalysisDataModel.Enums.ActionLoadType>(excelObject.Type)
            };
        }

        /// <inheritdoc />
        public override ExcelStructuralSurfaceActionFree MapToExcel(StructuralSurfaceActionFree analysisObject)
        {
            // Each axis comes from its own call over the same curves with a different selector, so
            // the X, Y and Z arrays line up point by point only as far as that helper visits
            // points in the same order on every call. Distribution is read from the load
            // definition while the Q values come from the converter, so both describe the same
            // load.
            var excel = new ExcelStructuralSurfaceActionFree
            {
                Name = analysisObject.Name,
                Direction = enumMapper.EnumToString(analysisObject.Direction),
                Type = flexibleEnumMapper.MapToExcel(analysisObject.Type),
                Distribution = enumMapper.EnumToString(analysisObject.LoadDefinition.Distribution),
                Q = excelStructuralSurfaceActionFreeLoadDefinitionResolver.Resolve(analysisObject),
                LoadCase = analysisObject.LoadCase.Name,
                CoordinatesX = analysisObject.Curves.GetListCoordinatesFromCurve(coordinate => coordinate.X).Cast<Length?>().ToArray(),
                CoordinatesY = analysisObject.Curves.GetListCoordinatesFromCurve(coordinate => coordinate.Y).Cast<Length?>().ToArray(),
                CoordinatesZ = analysisObject.Curves.GetListCoordinatesFromCurve(coordinate => coordinate.Z).Cast<Length?>().ToArray(),
                EdgeShapes = analysisObject.Curves.GetShapesListFromCurves(),
                CoordinateSystem = enumMapper.EnumToString(analysisObject.CoordinateSystem),
                Location = enumMapper.EnumToString(analysisObject.Location),
                Id = analysisObject.Id
            };

            // The row is returned fully built; nothing here writes the local Z direction or the
            // validity.
            return excel;
        }
    }
}
