/*
 * Turns curves back into segment descriptors, one ExcelCurveShape per curve in order. Polylines
 * are described by their node count and all other shapes by their geometrical shape.
 */
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Extensions
{
    public static class ExcelCurveExtensions
    {
        public static IList<ExcelCurveShape> ExtractSegments<TCoordinate>(this IEnumerable<Curve<TCoordinate>> curves)
            where TCoordinate : class, ICoordinate
        {
            var result = new List<ExcelCurveShape>();
            foreach (var curve in curves)
            {
                // A polyline's node count varies from curve to curve, so it is stored instead of
                // the shape.
                result.Add(curve.GeometricalShape != CurveGeometricalShape.Polyline
                               ? new ExcelCurveShape(curve.GeometricalShape)
                               : new ExcelCurveShape(curve.Nodes.Count));
            }

            return result;
        }
    }
}
