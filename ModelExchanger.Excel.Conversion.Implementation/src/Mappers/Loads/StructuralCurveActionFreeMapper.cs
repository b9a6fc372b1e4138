/*
 * Converts a free line load between its flat sheet row and the analysis model object, in both
 * directions. MapToAdm parses Direction and Distribution first, because together they decide which
 * value and vector cells must be filled. It then resolves the load case by name through the
 * reference dictionary and rebuilds the curve geometry from the row with the curve extractor.
 * MapToExcel flattens the object back: curves become per-axis coordinate arrays plus a segment
 * list, the load case becomes its name, and enums become strings. The four collaborators are set
 * once in the constructor, and the mapper keeps no other state between calls.
 */
using System;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Extensions;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    /// <summary>
    /// Maps a free line load, with its value or global direction vector and its curve geometry, to
    /// and from the analysis model.
    /// </summary>
    public sealed class StructuralCurveActionFreeMapper :
        ObjectMapperForTypeBase<StructuralCurveActionFree, ExcelStructuralCurveActionFree>
    {
        /// <summary>
        /// Used only in MapToAdm, to turn the LoadCase name into the StructuralLoadCase object;
        /// MapToExcel goes the other way by reading the load case's Name.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Used only in MapToAdm; MapToExcel flattens curves with extension methods on Curves
        /// instead.
        /// </summary>
        private readonly ICurveExtractor<Coordinate> curveExtractor;
        /// <summary>
        /// Handles only the Type column, in both directions; every other enum column goes through
        /// enumMapper.
        /// </summary>
        private readonly IFlexibleEnumMapper flexibleEnumMapper;
        /// <summary>
        /// Converts Direction, Distribution, CoordinateSystem and Location between strings and
        /// enums in both directions.
        /// </summary>
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// Collaborators are stored without checks, so a null one only fails when a mapping call
        /// first uses it.
        /// </summary>
        public StructuralCurveActionFreeMapper(IReferenceDictionary referenceDictionary, ICurveExtractor<Coordinate> curveExtractor, IFlexibleEnumMapper flexibleEnumMapper, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.curveExtractor = curveExtractor;
            this.flexibleEnumMapper = flexibleEnumMapper;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// Direction and Distribution decide which of the value and vector columns are required.
        /// </summary>
        public override StructuralCurveActionFree MapToAdm(ExcelStructuralCurveActionFree excelObject)
        {
            // Parsed as a nullable enum and passed through IsNotNull, so a null result throws
            // naming the Direction column instead of defaulting. It is read before the constructor
            // call because the value arguments below depend on it.
            ActionDirection direction = enumMapper.StringToEnum<ActionDirection?>(excelObject.Direction).IsNotNull(nameof(excelObject.Direction)).Value;
            // Trapezoidal is the only distribution that makes the second value or second vector
            // required. Example: a Vector direction with Trapezoidal passes zero for both
            // constructor values and requires all six vector components. A non-Vector direction
            // with another distribution requires only Value1 and passes zero for the second value,
            // though the initializer later sets Value2 to the sheet cell as it stands.
            CurveDistribution distribution = enumMapper.StringToEnum<CurveDistribution?>(excelObject.Distribution).IsNotNull(nameof(excelObject.Distribution)).Value;

            // The load case name must not be null or whitespace, and it must resolve to a load
            // case in the reference dictionary.
            return new StructuralCurveActionFree(
                    excelObject.Id, excelObject.Name,
                    referenceDictionary.GetReferenceObject<StructuralLoadCase>(excelObject.LoadCase.IsNotNullOrWhiteSpace(nameof(excelObject.LoadCase))),
                    curveExtractor.ExtractCurvesFromExcel(excelObject, null),
                    direction != ActionDirection.Vector ? excelObject.Value1.IsNotNull(nameof(excelObject.Value1)).Value : ForcePerLength.Zero,
                    direction != ActionDirection.Vector && distribution == CurveDistribution.Trapezoidal ? excelObject.Value2.IsNotNull(nameof(excelObject.Value2)).Value : ForcePerLength.Zero)
            {
                // The load type goes through the flexible enum mapper, not a direct cast, because
                // the sheet and model enums are different types.
                Type = flexibleEnumMapper.MapToAdm<ActionLoadType>(excelObject.Type),
                Direction = direction,
                Distribution = distribution,
                Value2 = excelObject.Value2,
                DirectionVectorX = direction == ActionDirection.Vector ? excelObject.DirectionVector.X.IsNotNull(nameof(excelObject.DirectionVector.X)) : excelObject.DirectionVector.X,
                DirectionVectorY = direction == ActionDirection.Vector ? excelObject.DirectionVector.Y.IsNotNull(nameof(excelObject.DirectionVector.Y)) : excelObject.DirectionVector.Y,
                DirectionVectorZ = direction == ActionDirection.Vector ? excelObject.DirectionVector.Z.IsNotNull(nameof(excelObject.DirectionVector.Z)) : excelObject.DirectionVector.Z,
                DirectionVectorX2 = direction == ActionDirection.Vector && distribution == CurveDistribution.Trapezoidal ? excelObject.DirectionVector2.X.IsNotNull(nameof(excelObject.DirectionVector.X)) : excelObject.DirectionVector2.X,
                DirectionVectorY2 = direction == ActionDirection.Vector && distribution == CurveDistribution.Trapezoidal ? excelObject.DirectionVector2.Y.IsNotNull(nameof(excelObject.DirectionVector.Y)) : excelObject.DirectionVector2.Y,
                DirectionVectorZ2 = direction == ActionDirection.Vector && distribution == CurveDistribution.Trapezoidal ? excelObject.DirectionVector2.Z.IsNotNull(nameof(excelObject.DirectionVector.Z)) : excelObject.DirectionVector2.Z,
                CoordinateSystem = enumMapper.StringToEnum<CoordinateSystem?>(excelObject.CoordinateSystem).IsNotNull(nameof(excelObject.CoordinateSystem)).Value,
                Location = enumMapper.StringToEnum<Location?>(excelObject.Location).IsNotNull(nameof(excelObject.Location)).Value
            };
        }
        /// <summary>
        /// This is the reverse of MapToAdm. Value is left empty for direction vector loads, so
        /// reading the row back does not require it.
        /// </summary>
        public override ExcelStructuralCurveActionFree MapToExcel(StructuralCurveActionFree analysisObject)
        {
            // Value1 is written as null for Vector loads. Value2 and both direction vectors are
            // copied as they are, whatever the direction or distribution. Each coordinate axis is
            // taken in its own pass over Curves and cast to nullable Length to match the sheet
            // column type.
            var excelObject = new ExcelStructuralCurveActionFree
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Type = flexibleEnumMapper.MapToExcel(analysisObject.Type),
                Distribution = enumMapper.EnumToString(analysisObject.Distribution),
                Direction = enumMapper.EnumToString(analysisObject.Direction),
                Value1 = analysisObject.Direction == ActionDirection.Vector  ? null : (ForcePerLength?)analysisObject.Value1,
                Value2 = analysisObject.Value2,
                DirectionVector = new ExcelLoadDirectionVector<ForcePerLength>
                {
                    X = analysisObject.DirectionVectorX,
                    Y = analysisObject.DirectionVectorY,
                    Z = analysisObject.DirectionVectorZ
                },
                DirectionVector2 = new ExcelLoadDirectionVector<ForcePerLength>
                {
                    X = analysisObject.DirectionVectorX2,
                    Y = analysisObject.DirectionVectorY2,
                    Z = analysisObject.DirectionVectorZ2
                },
                LoadCase = analysisObject.LoadCase.Name,
                CoordinatesX = analysisObject.Curves.GetListCoordinatesFromCurve(coordinate => coordinate.X).Cast<Length?>().ToArray(),
                CoordinatesY = analysisObject.Curves.GetListCoordinatesFromCurve(coordinate => coordinate.Y).Cast<Length?>().ToArray(),
                CoordinatesZ = analysisObject.Curves.GetListCoordinatesFromCurve(coordinate => coordinate.Z).Cast<Length?>().ToArray(),
                Segments = analysisObject.Curves.GetShapesListFromCurves(),
                CoordinateSystem = enumMapper.EnumToString(analysisObject.CoordinateSystem),
                Location = enumMapper.EnumToString(analysisObject.Location)
            };
            // A new row object is built on every call; nothing is cached between calls.
            return excelObject;
        }
    }
}
