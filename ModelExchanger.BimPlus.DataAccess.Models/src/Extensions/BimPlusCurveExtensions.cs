/*
 * Turns a BimPlus curve into a geometry-library Curve. The shape enum picks the curve class, and
 * every node becomes a Point with each coordinate read as metres. The generic parameter lets
 * curves of any IBimPlusCoordinate node type share this path.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Extensions
{
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;
    using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
    using System.Collections.Generic;
    using System.Linq;
    using UnitsNet;
    using Infrastructure.Geometry;
    using Infrastructure.Geometry.Curves;

    public static class BimPlusCurveExtensions
    {
        public static Curve ToGeometryCurve<TBimPlusCoordinate>(this BimPlusCurve<TBimPlusCoordinate> curve)
            where TBimPlusCoordinate : IBimPlusCoordinate
        {
            switch (curve.GeometricalShape)
            {
                case CurveGeometricalShape.Arc3P:
                    return new CircularArc(GetPoints(curve.Nodes));

                case CurveGeometricalShape.CircleCP:
                    return new CircleCenterPoint(GetPoints(curve.Nodes));

                case CurveGeometricalShape.Circle3P:
                    return new Circle3Points(GetPoints(curve.Nodes));

                // Polyline, Line and any unknown shape all build a Line from the full node list,
                // so a polyline's nodes are passed unchanged rather than split into segments.
                case CurveGeometricalShape.Polyline:
                case CurveGeometricalShape.Line:
                default:
                    return new Line(GetPoints(curve.Nodes));
            }
        }

        private static IEnumerable<Point> GetPoints<TBimPlusCoordinate>(
            IReadOnlyList<TBimPlusCoordinate> nodes)
            where TBimPlusCoordinate : IBimPlusCoordinate
        {
            // ToArray builds the points once, so the curve constructor gets a finished array
            // instead of a deferred LINQ query; an empty node list gives an empty array.
            return nodes
                .Select(point => new Point(
                    Length.FromMeters(point.X),
                    Length.FromMeters(point.Y),
                    Length.FromMeters(point.Z))).ToArray();
        }
    }
}
