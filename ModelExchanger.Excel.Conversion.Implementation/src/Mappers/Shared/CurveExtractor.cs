/*
 * Builds the curves of an Excel row from its node list and its segments text. GetData picks the
 * row's data by its runtime type: either named nodes, for which the caller's coordinates are used,
 * or X/Y/Z columns, from which coordinates are created. The shapes then walk that coordinate list
 * in order. Each curve starts on the last node of the one before it, and the last curve may wrap
 * to the first node to close the outline. Each shape is checked for enough nodes before its nodes
 * are taken.
 */
using System;
using System.Collections.Generic;
using GarveNor.Exceptions;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using UnitsNet;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared
{
    public class CurveExtractor<TCoordinate> : ICurveExtractor<TCoordinate>
        where TCoordinate : class, ICoordinate
    {
        public IReadOnlyList<Curve<TCoordinate>> ExtractCurvesFromExcel(IExcelObject source, IReadOnlyList<TCoordinate> coordinates)
        {
            Data data = GetData(source);
            var result = new List<Curve<TCoordinate>>();
            // For named-node rows the coordinates argument is used as given and must already be in
            // node order; for coordinate-column rows it is ignored.
            var coordinatesForCurves = data.HasNodeNames 
                                       ? coordinates
                                       : CreateCoordinates(data);
            // Index in coordinatesForCurves of the first node of the current curve.
            int count = 0;
            foreach (var shape in data.Shapes)
            {
                CheckCurveFormatError(coordinatesForCurves, count, shape);
                result.Add(new Curve<TCoordinate>(shape.Shape.Value, GetNodesForCurve(coordinatesForCurves, shape, count)));
                // Advancing by NumberOfNodes - 1 makes each curve start on the previous curve's
                // last node, e.g. a 2-node shape then a 3-node shape over 4 coordinates take
                // indices 0-1 and then 1-3.
                count += shape.NumberOfNodes - 1;
            }

            return result;
        }

        /// <summary>
        /// One node fewer than the shape needs is accepted, because the curve may close on the
        /// first node. E.g. with 4 nodes, count 2 and a 3-node shape, 4 - 2 + 1 = 3 passes; a
        /// 4-node shape throws.
        /// </summary>
        private static void CheckCurveFormatError(IReadOnlyList<TCoordinate> nodes, int count, ExcelCurveShape shape)
        {
            if (nodes.Count - count + 1 < shape.NumberOfNodes)
            {
                throw new ModelExchangerException("An error occurred while creating a curve", new FormatException($"The shape '{shape.Shape}' requires {shape.NumberOfNodes} nodes, but only {nodes.Count - count} (if open curve) or {nodes.Count - count + 1} (if closed curve) are available."));
            }
        }

        /// <summary>
        /// The first branch covers open curves. The second branch takes the remaining nodes plus
        /// node 0. Given the earlier check, the second branch is reached only when exactly one node
        /// is missing, so both branches return NumberOfNodes items.
        /// </summary>
        private static IReadOnlyList<TCoordinate> GetNodesForCurve(IReadOnlyList<TCoordinate> nodes, ExcelCurveShape shape, int count)
        {
            // take 'shape.NumberOfNodes' nodes starting at 'count'
            if (count + shape.NumberOfNodes <= nodes.Count)
            {
                return nodes.Skip(count).Take(shape.NumberOfNodes).ToArray();
            }
            else
            {
                return nodes.Skip(count).Concat(nodes.Take(1)).ToArray();
            }
        }

        /// <summary>
        /// Coordinates are named C1, C2, ... by position. The count comes from the X column, and Y
        /// and Z are read at the same indexes. Every entry needs a value, since .Value is read for
        /// each.
        /// </summary>
        private static IReadOnlyList<TCoordinate> CreateCoordinates(Data data)
        {
            int count = data.CoordinatesX.Length;
            var result = new List<Coordinate>();
            for (int i = 0; i < count; i++)
            {
                result.Add(new Coordinate($"C{i + 1}", data.CoordinatesX[i].Value, data.CoordinatesY[i].Value, data.CoordinatesZ[i].Value));
            }

            // The cast relies on IReadOnlyList covariance and succeeds only when Coordinate
            // converts to TCoordinate.
            return (IReadOnlyList<TCoordinate>)result;
        }

        /// <summary>
        /// Member, rib, edge, surface, opening and region rows give node names with their Segments
        /// or EdgeShapes. Free curve and surface actions give coordinate columns instead. Any other
        /// type throws.
        /// </summary>
        private static Data GetData(IExcelObject instance)
        {
            switch (instance)
            {
                case ExcelStructuralCurveMember excelStructuralCurveMember:
                    return new Data(excelStructuralCurveMember.Nodes, excelStructuralCurveMember.Segments);
                case ExcelStructuralCurveMemberRib excelStructuralCurveMemberRib:
                    return new Data(excelStructuralCurveMemberRib.Nodes, excelStructuralCurveMemberRib.Segments);
                case ExcelStructuralCurveEdge excelStructuralCurveEdge:
                    return new Data(excelStructuralCurveEdge.Nodes, excelStructuralCurveEdge.Segments);
                case ExcelStructuralSurfaceMember excelStructuralSurfaceMember:
                    return new Data(excelStructuralSurfaceMember.Nodes, excelStructuralSurfaceMember.EdgeShapes);
                case ExcelStructuralSurfaceMemberOpening excelStructuralSurfaceMemberOpening:
                    return new Data(excelStructuralSurfaceMemberOpening.Nodes, excelStructuralSurfaceMemberOpening.EdgeShapes);
                case ExcelStructuralSurfaceMemberRegion excelStructuralSurfaceMemberRegion:
                    return new Data(excelStructuralSurfaceMemberRegion.Nodes, excelStructuralSurfaceMemberRegion.EdgeShapes);
                case ExcelStructuralCurveActionFree excelStructuralCurveActionCoordinatesFree:
                    return new Data(excelStructuralCurveActionCoordinatesFree.CoordinatesX, 
                                    excelStructuralCurveActionCoordinatesFree.CoordinatesY, 
                                    excelStructuralCurveActionCoordinatesFree.CoordinatesZ,
                                    excelStructuralCurveActionCoordinatesFree.Segments);
                case ExcelStructuralSurfaceActionFree excelStructuralSurfaceActionCoordinatesFree:
                    return new Data(excelStructuralSurfaceActionCoordinatesFree.CoordinatesX,
                                    excelStructuralSurfaceActionCoordinatesFree.CoordinatesY,
                                    excelStructuralSurfaceActionCoordinatesFree.CoordinatesZ,
                                    excelStructuralSurfaceActionCoordinatesFree.EdgeShapes);
                default:
                    throw new ModelExchangerException("An error occurred while trying to convert curve data", new NotSupportedException($"The type '{instance.GetType()}' is not supported by CurvesResolver."));
            }
        }

        /// <summary>
        /// Holds one row's curve input in one of two forms, chosen by constructor; HasNodeNames
        /// tells which form is filled.
        /// </summary>
        private class Data
        {
            public Data(string nodes, string shapes)
            {
                this.HasNodeNames = true;
                // E.g. "N1; N2;N3" becomes ["N1", "N2", "N3"].
                this.Nodes = nodes.Split(';').Select(node => node.Trim()).ToArray();
                this.Shapes = ParseShapes(shapes); 
            }

            public Data(Length?[] coordinatesX, Length?[] coordinatesY, Length?[] coordinatesZ, string shapes)
            {
                this.HasNodeNames = false;
                this.Shapes = ParseShapes(shapes);
                this.CoordinatesX = coordinatesX;
                this.CoordinatesY = coordinatesY;
                this.CoordinatesZ = coordinatesZ;
            }

            public bool HasNodeNames { get; }

            public string[] Nodes { get; set; }

            public ExcelCurveShape[] Shapes { get; set; }

            public Length?[] CoordinatesX { get; set; }

            public Length?[] CoordinatesY { get; set; }

            public Length?[] CoordinatesZ { get; set; }

            /// <summary>
            /// Reads the segments cell, shapes separated by ';' with an optional node count after
            /// '-', e.g. "Line;Arc3P;Spline-5".
            /// </summary>
            private static ExcelCurveShape[] ParseShapes(string shapes)
            {
                // Shape names are parsed ignoring case. The text after '-' is read as an int node
                // count. An unknown name or a non-numeric count throws from Enum.Parse or
                // int.Parse.
                return shapes.Split(';')
                    .Select(segment => segment.Split('-'))
                    .Select(parts => parts.Length > 1
                        ? new ExcelCurveShape(System.Enum.Parse<CurveGeometricalShape>(parts[0].Trim(), true), int.Parse(parts[1]))
                        : new ExcelCurveShape(System.Enum.Parse<CurveGeometricalShape>(parts[0].Trim(), true)))
                    .ToArray();
            }
        }
    }
}
