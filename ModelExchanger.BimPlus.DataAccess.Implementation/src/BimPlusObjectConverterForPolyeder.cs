/*
 * Adds polyhedron geometry to another converter's BimPlus conversions, in both directions. On
 * export it calls the inner converter first, asks the drawing factory for a drawing of the
 * object's runtime type, shifts the drawing's polyeder by the project offset and encodes it as
 * points, signed edges and faces. On import it rebuilds a Polyeder from those lists and stores it
 * as boundary-representation geometry, in metres, when the converted object supports it. The two
 * directions share one encoding: vertices and edges are numbered from 1, and a negative edge
 * number means the edge is walked backwards.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
using UnitsNet;

namespace ModelExchanger.BimPlus.DataAccess.Implementation
{
    public sealed class BimPlusObjectConverterForPolyeder : IBimPlusObjectConverter
    {
        /// <summary>
        /// Inner converter that builds everything except polyhedron geometry; both directions call
        /// it before touching the geometry attribute.
        /// </summary>
        private readonly IBimPlusObjectConverter _converter;
        /// <summary>
        /// Looked up by the object's runtime type; a null drawing means the inner converter's
        /// result is returned unchanged.
        /// </summary>
        private readonly IDrawingFactory _drawingFactory;

        public BimPlusObjectConverterForPolyeder(IBimPlusObjectConverter converter, IDrawingFactory drawingFactory)
        {
            Guard.IsNotNull(drawingFactory, nameof(drawingFactory));
            Guard.IsNotNull(converter, nameof(converter));
            _converter = converter;
            _drawingFactory = drawingFactory;
        }

        public BimPlusApiObject ConvertToBimPlusApiObject(System.Guid projectId, System.Guid modelId, System.Guid topologyId, IBimPlusObject bimPlusObject, bool skipGeometry, bool skipRelations, BimPlusApiProjectOffset offSet)
        {
            // The offset is checked before the drawing lookup, so it is required even for objects
            // that end up without geometry.
            Guard.IsNotNull(offSet, nameof(offSet));
            var result = _converter.ConvertToBimPlusApiObject(projectId, modelId, topologyId, bimPlusObject, skipGeometry, skipRelations, offSet);
            var drawing = _drawingFactory.GetDrawing(bimPlusObject.GetType());
            if (drawing == null)
            {
                return result;
            }

            if (skipGeometry)
            {
                // Skipping geometry still replaces whatever geometry the inner converter set, with
                // an empty byte polyeder.
                result.Attributes.Geometry = new BimPlusApiObjectGeometryAttributes
                {
                    BytePolyeder = new BimPlusBytePolyeder()
                };
                return result;
            }
            
            var polyeder = drawing.GetGeometry(bimPlusObject);
            // The shift happens before the millimetre conversion, so exported points already
            // include the project offset.
            polyeder = Polyeder.AddOffSet(polyeder, new Vector(offSet.OffsetX, offSet.OffsetY, offSet.OffsetZ));
            var bytePolyeder = new BimPlusBytePolyeder();

            // Vertex order is kept, so the point at list position i is vertex i + 1 in the 1-based
            // numbering that edges use.
            bytePolyeder.point.AddRange(ConvertVertices(polyeder.Vertices));
            var (edges, faces) = ConvertFacesToEdgesAndFaces(polyeder.Faces);
            bytePolyeder.edge.AddRange(edges);
            bytePolyeder.face.AddRange(faces);
            bytePolyeder.SetSpecialColor(polyeder.Color);

            result.Attributes.Geometry = new BimPlusApiObjectGeometryAttributes {BytePolyeder = bytePolyeder};
            return result;
        }

        private IReadOnlyList<BimPlusGeometryPoint> ConvertVertices(IReadOnlyList<Point> vertices)
        {
           // Coordinates are written as millimetre values, and ConvertFromBimPlusBytePolyeder
           // reads them back with Length.FromMillimeters.
           return vertices.Select(
                vertex => new BimPlusGeometryPoint(vertex.X.Millimeters, vertex.Y.Millimeters, vertex.Z.Millimeters))
                .ToArray();
        }

        /// <summary>
        /// Turns each loop of vertex indices into a closed chain of edge numbers, with a face's
        /// loops concatenated into one list. Edges shared between faces are stored once, through
        /// CreateEdge and the shared dictionary.
        /// </summary>
        private (IReadOnlyList<BimPlusGeometryEdge>, IReadOnlyList<BimPlusGeometryFace>) ConvertFacesToEdgesAndFaces(IReadOnlyList<Face> faces)
        {
            var edges = new Dictionary<BimPlusGeometryEdge, int>();
            var resultFaces = new List<BimPlusGeometryFace>();

            foreach (var face in faces)
            {
                var facesEdges = new List<int>();
                foreach (var loop in face.Loops)
                {
                    for (var j = 0; j < loop.Count; j++)
                    {
                        // At the last position Skip/Take yields a single index, which the length
                        // check skips. The closing edge below covers that last pair.
                        var vertexNumbersForEdge = loop.Skip(j).Take(2).ToArray();

                        if (vertexNumbersForEdge.Length == 2)
                        {
                            // The increments act on the copied array and turn 0-based loop indices
                            // into 1-based vertex numbers; the loop itself stays unchanged.
                            var edgeNumber = CreateEdge(++vertexNumbersForEdge[0], ++vertexNumbersForEdge[1], edges);
                            facesEdges.Add(edgeNumber);
                        }
                    }

                    // Closes the loop from its last vertex back to its first. For loop [0, 1, 2]
                    // the edges are (1,2), (2,3) and then (3,1). An empty loop makes Last() throw.
                    var closingEdgeNumber = CreateEdge(loop.Last() + 1, loop.First() + 1, edges);
                    facesEdges.Add(closingEdgeNumber);
                }

                resultFaces.Add(new BimPlusGeometryFace()
                {
                    Edges_L = facesEdges
                });
            }

            // Edge n is stored at list position n - 1, because numbers are assigned as Count + 1
            // on insertion. The decoder depends on this when it reads edge[|x| - 1].
            return (edges.Keys.ToList(), resultFaces);
        }

        /// <summary>
        /// Creates an edge between two vertices
        /// </summary>
        /// <returns>index of the created or found edge. if edge was created with the same nodes as another edge in reversed order and the eradge number is negative</returns>
        private int CreateEdge(int vertexIndexFrom, int vertexIndexTo, Dictionary<BimPlusGeometryEdge, int> existingEdges)
        {
            var edge = new BimPlusGeometryEdge(vertexIndexFrom, vertexIndexTo);
            // A new edge gets the next number. With (1,2)→1 and (2,3)→2 stored, (3,1) becomes 3. A
            // request for (2,1) returns -1 and adds nothing.
            var returnValue = existingEdges.Count + 1;
            if (existingEdges.ContainsKey(edge))
            {
                returnValue = existingEdges[edge];
            }
            else
            {
                var reverseEdge = new BimPlusGeometryEdge(edge.end, edge.begin);
                if (existingEdges.ContainsKey(reverseEdge))
                {
                    returnValue = -existingEdges[reverseEdge];
                }
                else
                {
                    existingEdges.Add(edge, returnValue);
                }
            }

            return returnValue;
        }

        public IBimPlusObject ConvertFromBimPlusApiObject(BimPlusApiObject obj)
        {
            var result = _converter.ConvertFromBimPlusApiObject(obj);
            // Geometry is rebuilt only when a byte polyeder is present and the converted object
            // can hold boundary-representation geometry. Otherwise the inner result is returned as
            // is.
            if (obj.Attributes.Geometry.BytePolyeder != null)
            {
                if (result is IBimPlusHasBoundaryRepresentationGeometry t)
                {
                    var geometry = new BimPlusBoundaryRepresentationGeometry();
                    var polyeder = ConvertFromBimPlusBytePolyeder(obj.Attributes.Geometry.BytePolyeder);
                    // Points decoded as millimetres are stored in metres, so 1500 becomes 1.5.
                    geometry.Vertices = polyeder.Vertices
                        .Select(x => new BimPlusCoordinate
                        {
                            X = x.X.Meters, Y = x.Y.Meters, Z = x.Z.Meters
                        }).ToList();
                    geometry.Faces = polyeder.Faces
                        .Select(x => new BimPlusFace(x.Loops)).ToList();

                    t.Geometry = geometry;
                }
            }
            return result;
        }

        private Polyeder ConvertFromBimPlusBytePolyeder(BimPlusBytePolyeder polyeder)
        {
            var p = new Polyeder(0u);

            foreach (var point in polyeder.point)
            {
                p.AddVertex(
                    Length.FromMillimeters(point.X),
                    Length.FromMillimeters(point.Y),
                    Length.FromMillimeters(point.Z));
            }
            foreach (var face in polyeder.face)
            {
                var faces = new List<List<int>>();
                var loopList = new List<int>();
                // Pairs each signed edge number with its stored edge. The absolute value minus one
                // is the list position, matching the encoder's numbering.
                var edges = face.Edges_L.Select(x => (x, polyeder.edge[System.Math.Abs(x) - 1])).ToList();
                foreach (var currentEdge in edges)
                {
                    // A positive number walks the edge from begin to end and a negative one from
                    // end to begin. Subtracting 1 gives 0-based vertex indices again, so -1 over
                    // (1,2) runs from vertex 1 to vertex 0.
                    var currentEdgeIndex = (System.Math.Sign(currentEdge.x) == 1 ? currentEdge.Item2.begin : currentEdge.Item2.end) - 1;
                    var nextEdgeIndex = (System.Math.Sign(currentEdge.x) == 1 ? currentEdge.Item2.end : currentEdge.Item2.begin) - 1;

                    loopList.Add(currentEdgeIndex);
                    // A loop is closed when the walk returns to its first vertex. Edges after the
                    // last closed loop are not kept.
                    if (nextEdgeIndex == loopList.First())
                    {
                        faces.Add(loopList);
                        loopList = new List<int>();
                    }
                }

                // The first closed loop becomes the face's initial loop, and any later loops of
                // the same face are added after it in order.
                var f = new Face(faces[0].ToArray());
                if (faces.Count > 1)
                {
                    foreach(var loop in faces.Skip(1))
                    {
                        f.AddLoop(loop.ToArray());
                    }
                }

                p.AddFace(f);
            }
            return p;
        }
    }
}
