/*
 * Turns the node list and segment text of an Excel structural element into a list of curves for
 * AutoMapper. GetData copies the fields of each supported source type into a ResolverData, and the
 * injected coordinate retriever supplies the coordinate objects. ParseSegments turns the segment
 * text into pairs of shape and node count, and CreateCurves walks the node names in order so that
 * consecutive segments share their end node. Each curve's nodes are then looked up by name among
 * the retrieved coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers.Services;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using ModelExchanger.Shared.Models.Interfaces;

namespace ModelExchanger.Excel.Conversion.Implementation.Resolvers
{
    public sealed class ExcelStructuralMemberToCurvesResolver<TCoordinate> : IValueResolver<object, object, IReadOnlyList<Curve<TCoordinate>>> where TCoordinate : class, ICoordinate
    {
        /// <summary>
        /// Turns shape and segment names into CurveGeometricalShape values while segments are
        /// parsed.
        /// </summary>
        private readonly IEnumMapper enumMapper;
        /// <summary>
        /// Supplies the coordinates that node names refer to; the injected retriever decides
        /// whether they come from named point connections or from raw coordinate arrays.
        /// </summary>
        private readonly ICoordinateRetriever<TCoordinate> coordinateRetriever;

        public ExcelStructuralMemberToCurvesResolver(IEnumMapper enumMapper, ICoordinateRetriever<TCoordinate> coordinateRetriever)
        {
            enumMapper.IsNotNull(nameof(enumMapper));
            coordinateRetriever.IsNotNull(nameof(coordinateRetriever));

            this.enumMapper = enumMapper;
            this.coordinateRetriever = coordinateRetriever;
        }

        public IReadOnlyList<Curve<TCoordinate>> Resolve(object source, object destination,
            IReadOnlyList<Curve<TCoordinate>> destMember, ResolutionContext context)
        {
            var data = this.GetData(source);
            // Node text such as "N1; N2 ;N3" becomes ["N1", "N2", "N3"]; when the source has no
            // node text this stays null and the coordinates' own names are used further down.
            IReadOnlyCollection<string> nodeNames = data?.Nodes?.Split(';').Select(nodeName => nodeName.Trim()).ToArray();

            // Retrieve coordinates which belong to the specified node names 
            var coordinates = this.coordinateRetriever.Retrieve(context, data, nodeNames);

            // A curve must have a geometrical shape and/or segments
            if (string.IsNullOrWhiteSpace(data.Shape) && string.IsNullOrWhiteSpace(data.Segments))
            {
                throw new ModelExchangerException("An error occurred while attempting to parse provided data into a list of Curves.", new FormatException("Geometrical shape and/or Segments need to be specified"));
            }

            // Parse segments
            var segmentsParsed = this.ParseSegments(data);

            // Create curves for all segments
            var result = this.CreateCurves(coordinates, nodeNames ?? coordinates.Select(node => node.Name).ToArray(), segmentsParsed);

            return result;
        }

        /// <summary>
        /// Yields one pair of shape and node count per segment. The text is split on ';' and each
        /// part on '-', giving a flat token list where a shape may be followed by a count. For
        /// "Line-2;Arc-3" the tokens are ["Line","2","Arc","3"] and the result is (Line,2),(Arc,3).
        /// With no segments the single shape is used, so a shape alone gives one pair with that
        /// shape's default node count.
        /// </summary>
        private IReadOnlyList<KeyValuePair<CurveGeometricalShape, int>> ParseSegments(ResolverData data)
        {
            // Use segments when they are given
            // Otherwise just use the geometrical shape, because we can assume 2 node segments
            var segments = string.IsNullOrWhiteSpace(data.Segments)
                ? new[] { data.Shape }
                : data.Segments.Split(';').Select(segment => segment.Trim()).ToArray();

            // Split all 'x-y' into [x, y]
            var splitted = segments.SelectMany(segment => segment.Split('-')).ToArray();

            var segmentsParsed = new List<KeyValuePair<CurveGeometricalShape, int>>();
            for (var index = 0; index < splitted.Length; index++)
            {
                // Segment must be defined
                if (string.IsNullOrWhiteSpace(splitted[index]))
                {
                    throw new ModelExchangerException("An error occurred while attempting to parse a segment.",
                        new FormatException("Segment cannot be undefined or an empty string."));
                }

                // Parse geometrical shape of segment
                var geometricalShape = this.enumMapper.StringToEnum<CurveGeometricalShape>(splitted[index]);
                if (geometricalShape == CurveGeometricalShape.Polyline)
                {
                    throw new ModelExchangerException("An error occurred while attempting to parse the geometrical shape of a segment.",
                        new FormatException("'Polyline' is not allowed as segment of a curve."));
                }

                // Moves to the token after the shape, where an optional count may stand.
                index++;

                // Parse amount of nodes which belong to this segment
                int amountOfNodes;
                // A shape as the final token has no count after it.
                if (index == splitted.Length)
                {
                    // If last of 'x-y' chain, add default nr of nodes the geometrical shape needs
                    amountOfNodes = geometricalShape.GetNumberOfNodes();
                }
                else
                {
                    // If this is not the last of 'x-y' chain, parse the next 'y'.
                    var amountOfNodesGiven = splitted[index];
                    if (!int.TryParse(amountOfNodesGiven, out amountOfNodes))
                    {
                        // Otherwise add default nr of nodes the geometrical shape needs
                        amountOfNodes = geometricalShape.GetNumberOfNodes();
                        // The next token is not a number but the next shape, so the index is
                        // stepped back and the loop's own increment lands on it; for "Line;Arc"
                        // both shapes get their default counts.
                        index--;
                    }
                }

                // Parse spline
                if (geometricalShape == CurveGeometricalShape.Spline && amountOfNodes == -1)
                {
                    throw new ModelExchangerException("An error occurred while attempting to parse a 'Spline' segment.",
                        new FormatException("You must define the amount of nodes which belong to a spline segment (Spline-#)"));
                }

                segmentsParsed.Add(
                        new KeyValuePair<CurveGeometricalShape, int>(
                            geometricalShape,
                            amountOfNodes));
            }

            return segmentsParsed;
        }

        /// <summary>
        /// Segments are laid out along the node names so that each starts on the last node of the
        /// one before: index advances by count minus one and the remaining count shrinks by the
        /// same amount. With N1..N4 and (Line,2),(Arc,3), the line takes N1,N2 and the arc takes
        /// N2,N3,N4. A segment may ask for one node more than remain, which closes the curve on the
        /// first node: with N1..N3 and three (Line,2) segments, the last segment takes N3 then N1.
        /// </summary>
        private IReadOnlyList<Curve<TCoordinate>> CreateCurves(IReadOnlyCollection<TCoordinate> nodes,
            IReadOnlyCollection<string> specifiedNodes, IReadOnlyList<KeyValuePair<CurveGeometricalShape, int>> segmentsParsed)
        {
            var curves = new List<Curve<TCoordinate>>();

            var index = 0;
            var numberOfSpecifiedNodes = specifiedNodes.Count();
            foreach (var segment in segmentsParsed)
            {
                // A shortfall of more than one node cannot be filled by wrapping to the first
                // node.
                if (segment.Value - numberOfSpecifiedNodes > 1)
                {
                    throw new ModelExchangerException("An error occurred while attempting to create a curve.",
                        new FormatException($"Curve segment requires more nodes then there are nodes available. Required: {segment.Value}, available: {numberOfSpecifiedNodes} (if open curve), {numberOfSpecifiedNodes + 1} (if closed curve)"));
                }

                var specifiedNodesInSegment = specifiedNodes.Skip(index).Take(segment.Value).ToArray();
                // Being exactly one node short means a closing segment, so the first node name is
                // appended.
                if (specifiedNodesInSegment.Length < segment.Value && segment.Value - numberOfSpecifiedNodes == 1)
                {
                    specifiedNodesInSegment = specifiedNodesInSegment.Concat(specifiedNodes.Skip(0).Take(1)).ToArray();
                }
                var curveNodes = new List<TCoordinate>();

                // Find node names equal to given references and add them to 'curveNodes' collection.
                Curve<TCoordinate> curve;
                foreach (var nodeName in specifiedNodesInSegment)
                {
                    // Lookup is by exact name; two coordinates with the same name make
                    // SingleOrDefault throw.
                    var foundNode = nodes.SingleOrDefault(coordinate => coordinate.Name == nodeName);

                    if (foundNode == null)
                    {
                        throw new ModelExchangerException("An error occurred while attempting to create a curve.",
                            new KeyNotFoundException($"StructuralPointConnection with name '{nodeName}' does not exist."));
                    }

                    curveNodes.Add(foundNode);
                }

                curve = new Curve<TCoordinate>(segment.Key, curveNodes);

                // Determine offset such that points from a subsequent segment can be used
                // Because if segment.Count = 2, then we only take 1 points from the total available
                // but next time, we need a different point unless when the segment is closed.
                // When closed, offset must be set to 0
                index += (segment.Value - 1);
                numberOfSpecifiedNodes -= (segment.Value - 1);

                curves.Add(curve);
            }

            return curves;
        }

        /// <summary>
        /// Curve members and ribs give nodes, segments and shape; surfaces, openings and regions
        /// give nodes and edge shapes; curve edges give nodes and segments; the two free action
        /// types pass their edge shapes or segments together with X, Y and Z coordinate arrays.
        /// </summary>
        private ResolverData GetData(object source)
        {
            if (source is ExcelStructuralCurveMember curveMember)
            {
                return new ResolverData(curveMember.Nodes, curveMember.Segments, curveMember.GeometricalShape);
            }

            if (source is ExcelStructuralCurveMemberRib curveMemberRib)
            {
                return new ResolverData(curveMemberRib.Nodes, curveMemberRib.Segments, curveMemberRib.GeometricalShape);
            }

            if (source is ExcelStructuralSurfaceMember surface)
            {
                return new ResolverData(surface.Nodes, surface.EdgeShapes);
            }

            if (source is ExcelStructuralSurfaceMemberOpening openingSurface)
            {
                return new ResolverData(openingSurface.Nodes, openingSurface.EdgeShapes);
            }

            if (source is ExcelStructuralSurfaceMemberRegion regionSurface)
            {
                return new ResolverData(regionSurface.Nodes, regionSurface.EdgeShapes);
            }

            if (source is ExcelStructuralSurfaceActionFree faceActionImportFormat)
            {
                return new ResolverData(faceActionImportFormat.EdgeShapes, x: faceActionImportFormat.CoordinatesX, y: faceActionImportFormat.CoordinatesY, z: faceActionImportFormat.CoordinatesZ);
            }

            if (source is ExcelStructuralCurveActionFree lineActionImportFormat)
            {
                return new ResolverData(lineActionImportFormat.Segments, x: lineActionImportFormat.CoordinatesX, y: lineActionImportFormat.CoordinatesY, z: lineActionImportFormat.CoordinatesZ);
            }

            if (source is ExcelStructuralCurveEdge curveEdge)
            {
                return new ResolverData(curveEdge.Nodes, curveEdge.Segments);
            }

            // Any other source type is rejected.
            throw new ModelExchangerException("An error occurred while attempting to retrieve the data from the object for the ExcelStructuralMemberToCurvesResolver.",
                new NotImplementedException($"Type {source.GetType()} is not supported in the ExcelStructuralMemberToCurvesResolver"));
        }
    }
}
