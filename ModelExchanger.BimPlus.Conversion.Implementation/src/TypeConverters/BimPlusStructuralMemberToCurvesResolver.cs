/*
 * Turns a BimPlus structural member, opening, region, edge or free action into a list of curves
 * for AutoMapper. Resolve first reduces the source to a CurveResolverData and splits its
 * semicolon-separated node names. It then asks the injected coordinate retriever for the node
 * coordinates. Next it parses the segment text into shape and node-count pairs. Finally it walks
 * the node names to build one curve per pair. Consecutive curves share their joining node, and a
 * last segment that is one node short is closed back onto the first node.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements.Base;
using ModelExchanger.Shared.Models.Interfaces;

namespace ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters
{
    public class BimPlusStructuralMemberToCurvesResolver<TCoordinate> : IValueResolver<object, object, IReadOnlyList<Curve<TCoordinate>>>
        where TCoordinate : class,ICoordinate
    {
        /// <summary>
        /// Supplies the coordinates that node names are matched against; when the source has no
        /// node names, the names of these coordinates are used instead.
        /// </summary>
        private readonly ICoordinateRetriever<TCoordinate> coordinateRetriever;

        public BimPlusStructuralMemberToCurvesResolver(ICoordinateRetriever<TCoordinate> coordinateRetriever)
        {
            Guard.IsNotNull(coordinateRetriever, nameof(coordinateRetriever));
            this.coordinateRetriever = coordinateRetriever;
        }

        public IReadOnlyList<Curve<TCoordinate>> Resolve(object source, object destination,
            IReadOnlyList<Curve<TCoordinate>> destMember, ResolutionContext context)
        {
            var data = GetData(source);
            // Nodes such as "N1; N2;N3" become N1, N2 and N3; a null Nodes keeps nodeNames null,
            // so the names of the retrieved nodes are used further down.
            var nodeNames = data.Nodes != null ? data.Nodes.Split(';').Select(x => x.Trim()).ToArray() : null;
            // Coordinates are retrieved before the shape and segment check, so a retrieval failure
            // is reported ahead of a missing-geometry error.
            var nodes = coordinateRetriever.Retrieve(context, data, nodeNames);

            // Only curve members and ribs supply a Shape, so the other sources must carry segment
            // text or they fail here.
            if (string.IsNullOrWhiteSpace(data.Shape) && string.IsNullOrWhiteSpace(data.Segments))
            {
                throw new ModelExchangerException("Geometrical shape and/or Segments need to be specified");
            }

            var segmentsParsed = ParseSegments(data);

            // Without explicit names, the nodes are taken in the order the retriever returned
            // them.
            var nodesSpecified = nodeNames ?? nodes.Select(x => x.Name).ToArray();
            var curves = CreateCurves(nodes, nodesSpecified, segmentsParsed);

            return curves;
        }

        /// <summary>
        /// Tokens come from splitting on ';' and then on '-', so "Spline-4;Line" becomes Spline, 4,
        /// Line. Each shape token may be followed by an integer node count; otherwise the count
        /// comes from GetNumberOfNodes for that shape.
        /// </summary>
        private List<KeyValuePair<CurveGeometricalShape, int>> ParseSegments(CurveResolverData data)
        {
            // Shape is consulted only when Segments is blank, which gives a single-segment curve.
            var segmentsSpecified = string.IsNullOrWhiteSpace(data.Segments)
                ? new[] { data.Shape }
                : data.Segments.Split(';').Select(g => g.Trim()).ToArray();
            var segments = segmentsSpecified.SelectMany(x => x.Split('-')).ToArray();

            var segmentsParsed = new List<KeyValuePair<CurveGeometricalShape, int>>();
            for (var i = 0; i < segments.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(segments[i]))
                {
                    throw new ModelExchangerException("Segment cannot be undefined or an empty string.");
                }
                // Enum.Parse is case-sensitive here and throws ArgumentException for a name that
                // is not a CurveGeometricalShape.
                var geometricalShape = (CurveGeometricalShape)System.Enum.Parse(typeof(CurveGeometricalShape), segments[i]);
                if (geometricalShape == CurveGeometricalShape.Polyline)
                {
                    throw new ModelExchangerException("Polyline is not allowed as segment of a curve.");
                }
                // Peeks at the next token. At the end of the tokens, the default count is used. If
                // the token is not an integer, i is stepped back so that the loop's own increment
                // lands on it as the next shape. Trace for Line, Arc: i=0 reads Line, then i=1
                // fails to parse as an integer and goes back to 0. The loop moves to 1 and reads
                // Arc, then i=2 equals the length, so Arc takes its default count.
                i++;
                int actualNodeAmount;
                if (segments.Length == i)
                {
                    actualNodeAmount = geometricalShape.GetNumberOfNodes();
                }
                else if (!int.TryParse(segments[i], out actualNodeAmount))
                {
                    actualNodeAmount = geometricalShape.GetNumberOfNodes();
                    i--;
                }
                // A spline whose count resolves to -1 is rejected, and the message asks for an
                // explicit Spline-# count.
                if (geometricalShape == CurveGeometricalShape.Spline && actualNodeAmount == -1)
                {
                    throw new ModelExchangerException("You must define the amount of nodes which belong to a spline segment (Spline-#)");
                }

                segmentsParsed.Add(new KeyValuePair<CurveGeometricalShape, int>(geometricalShape, actualNodeAmount));
            }

            return segmentsParsed;
        }

        /// <summary>
        /// index points at the first name of the current segment, and available counts the names
        /// from there to the end. Both advance by the count minus one, so the last node of one
        /// segment is the first node of the next. Trace with names A, B, C and three 2-node
        /// segments: A-B, then B-C, then only C remains, one short, so A is appended and the curve
        /// closes as C-A.
        /// </summary>
        private List<Curve<TCoordinate>> CreateCurves(IReadOnlyCollection<TCoordinate> nodes,
            IReadOnlyCollection<string> specifiedNodes, List<KeyValuePair<CurveGeometricalShape, int>> segmentsParsed)
        {
            var curves = new List<Curve<TCoordinate>>();

            var index = 0;
            var available = specifiedNodes.Count();
            foreach (var segment in segmentsParsed)
            {
                // A shortfall of exactly one node is allowed and is filled by wrapping to the
                // first node; a larger shortfall cannot form even a closed curve.
                if (segment.Value - available > 1)
                {
                    throw new ModelExchangerException($"Curve segment requires more nodes then there are nodes available. " +
                                                      $"Required: {segment.Value}, available: {available} (if open curve), {available + 1} (if closed curve)");
                }
                var nodeNames = specifiedNodes.Skip(index).Take(segment.Value).ToArray();
                // The wrap applies only when the shortfall is exactly one, that is, when this
                // segment closes the curve.
                if (nodeNames.Length < segment.Value && segment.Value - available == 1)
                {
                    nodeNames = nodeNames.Concat(specifiedNodes.Skip(0).Take(1)).ToArray(); //last and first node names
                }

                var nodesOfCurve = new List<TCoordinate>();
                foreach (var nodeName in nodeNames)
                {
                    // Names must be unique among the retrieved nodes: SingleOrDefault throws
                    // InvalidOperationException on duplicates, and a missing name gives null and
                    // the exception below.
                    var nodeOfCurve = nodes.SingleOrDefault(x => x.Name == nodeName);
                    if (nodeOfCurve == null)
                    {
                        throw new ModelExchangerException($"StructuralPointConnection with name {nodeName} does not exist.");
                    }

                    nodesOfCurve.Add(nodeOfCurve);
                }

                var curve = new Curve<TCoordinate>(segment.Key, nodesOfCurve);
                index += segment.Value - 1;
                available -= segment.Value - 1;

                curves.Add(curve);
            }

            return curves;
        }

        /// <summary>
        /// Dispatch is by exact runtime type, so subclasses of these types are not matched and fall
        /// through to the unsupported-type exception. Surface-like sources pass their shape, edge
        /// or segment string as the segment text, with no Shape. The free actions pass no node
        /// names and supply raw X, Y and Z coordinate strings instead.
        /// </summary>
        private CurveResolverData GetData(object source)
        {
            if (source.GetType() == typeof(BimPlusStructuralCurveMember))
            {
                var bimPlusStructuralCurveMember = (BimPlusStructuralCurveMember)source;
                return new CurveResolverData(bimPlusStructuralCurveMember.Nodes, bimPlusStructuralCurveMember.Segments,
                    bimPlusStructuralCurveMember.GeometricalShape.ToString());
            }
            if (source.GetType() == typeof(BimPlusStructuralCurveMemberRib))
            {
                var bimPlusStructuralCurveMember = (BimPlusStructuralCurveMemberRib)source;
                return new CurveResolverData(bimPlusStructuralCurveMember.Nodes, bimPlusStructuralCurveMember.Segments,
                    bimPlusStructuralCurveMember.GeometricalShape.ToString());
            }
            if (source.GetType() == typeof(BimPlusStructuralSurfaceMember))
            {
                var bimPlusStructuralSurfaceMember = (BimPlusStructuralSurfaceMember)source;
                return new CurveResolverData(bimPlusStructuralSurfaceMember.Nodes, bimPlusStructuralSurfaceMember.Shapes);
            }
            if (source.GetType() == typeof(BimPlusStructuralSurfaceMemberOpening))
            {
                var bimPlusStructuralSurfaceMemberOpening = (BimPlusStructuralSurfaceMemberOpening)source;
                return new CurveResolverData(bimPlusStructuralSurfaceMemberOpening.Nodes, bimPlusStructuralSurfaceMemberOpening.Shapes);
            }
            if (source.GetType() == typeof(BimPlusStructuralSurfaceMemberRegion))
            {
                var bimPlusStructuralSurfaceMemberRegion = (BimPlusStructuralSurfaceMemberRegion)source;
                return new CurveResolverData(bimPlusStructuralSurfaceMemberRegion.Nodes, bimPlusStructuralSurfaceMemberRegion.EdgesString);
            }
            if (source.GetType() == typeof(BimPlusStructuralSurfaceActionFree))
            {
                var bimPlusStructuralSurfaceMemberOpening = (BimPlusStructuralSurfaceActionFree)source;
                return new CurveResolverData(null, bimPlusStructuralSurfaceMemberOpening.Edges,
                    null, bimPlusStructuralSurfaceMemberOpening.CoordinatesX, bimPlusStructuralSurfaceMemberOpening.CoordinatesY,
                    bimPlusStructuralSurfaceMemberOpening.CoordinatesZ);
            }
            if (source.GetType() == typeof(BimPlusStructuralCurveActionFree))
            {
                var bimPlusStructuralCurveMemberOpening = (BimPlusStructuralCurveActionFree)source;
                return new CurveResolverData(null, bimPlusStructuralCurveMemberOpening.Segments,
                    null, bimPlusStructuralCurveMemberOpening.CoordinatesX, bimPlusStructuralCurveMemberOpening.CoordinatesY,
                    bimPlusStructuralCurveMemberOpening.CoordinatesZ);
            }
            if (source.GetType() == typeof(BimPlusStructuralCurveEdge))
            {
                var bimPlusStructuralCurveEdge = (BimPlusStructuralCurveEdge)source;
                return new CurveResolverData(bimPlusStructuralCurveEdge.Nodes, bimPlusStructuralCurveEdge.SegmentsString);
            }
            if (source.GetType() == typeof(BimPlusStructuralSurfaceMemberVarying))
            {
                var bimPlusStructuralCurveEdge = (BimPlusStructuralSurfaceMemberVarying)source;
                return new CurveResolverData(bimPlusStructuralCurveEdge.Nodes, bimPlusStructuralCurveEdge.Shapes);
            }
            if (source.GetType() == typeof(BimPlusStructuralSurfaceActionDistribution))
            {
                var bimPlusStructuralCurveEdge = (BimPlusStructuralSurfaceActionDistribution)source;
                return new CurveResolverData(bimPlusStructuralCurveEdge.Nodes, bimPlusStructuralCurveEdge.EdgesString);
            }

            throw new ModelExchangerException($"Type {source.GetType()} is not supported in the BimPlusStructuralMemberToCurvesResolver");
        }
    }
}
