/*
 * Wraps another per-object service and triangulates geometry before handing it on. Each original
 * face is split by the triangulator. The resulting loops are rewritten to indexes into one new,
 * deduplicated vertex list. A new polyhedron with the original colour then goes to the wrapped
 * service, together with the same palette.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.WebViewer.Implementation.Geometry.Triangulator;
using ModelExchanger.BimPlus.WebViewer.Models.Geometry;
using System.Linq;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
    public sealed class PolyederToThreeJsTriangulatorService : IPolyederToThreeJsService
    {
        private readonly IPolyederToThreeJsService decoratedService;
        private readonly ITriangulator triangulator;

        public PolyederToThreeJsTriangulatorService(IPolyederToThreeJsService decoratedService, ITriangulator triangulator)
        {
            this.decoratedService = Guard.IsNotNull(decoratedService, nameof(decoratedService));
            this.triangulator = Guard.IsNotNull(triangulator, nameof(triangulator));
        }

        public GeometryDataPerObject Transform(BimPlusObjectWithPolyeder bimPlusObjectWithPolyeder, uint[] colors)
        {
            Guard.IsNotNull(bimPlusObjectWithPolyeder, nameof(bimPlusObjectWithPolyeder));
            Guard.IsNotNull(colors, nameof(colors));
            Guard.HasAtLeastNElements(colors, 1, nameof(colors));

            var originalPolyeder = bimPlusObjectWithPolyeder.Polyeder;
            // The rebuilt polyhedron replaces the original, so the wrapped service sees only
            // triangulated faces.
            Polyeder resultPolyeder = CreatePolyederWithTriangles(bimPlusObjectWithPolyeder, originalPolyeder);
            return this.decoratedService.Transform(new BimPlusObjectWithPolyeder(bimPlusObjectWithPolyeder.BimPlusObject, resultPolyeder), colors);
        }

        /// <summary>
        /// Triangulator output carries its own point list per face. This method merges those lists
        /// into one, reusing an index whenever an equal point was already seen.
        /// </summary>
        private Polyeder CreatePolyederWithTriangles(BimPlusObjectWithPolyeder bimPlusObjectWithPolyeder, Polyeder originalPolyeder)
        {
            var facesToAdd = new List<Face>();
            // Maps each distinct point to its new index; deduplication depends on Point equality
            // and hashing.
            var pointIndexes = new Dictionary<Point, int>();

            IReadOnlyList<Point> originalPoints = originalPolyeder.Vertices;
            foreach (Face face in originalPolyeder.Faces)
            {
                // Each face is triangulated against the full original vertex list. The result's
                // loops index into result.Points, not into originalPoints.
                var result = this.triangulator.Triangulate(originalPoints, face);
                foreach (var newFace in result.Faces)
                {
                    Face? addedFace = null;

                    foreach (var loop in newFace.Loops)
                    {
                        var presentPoints = new List<int>();

                        foreach (var pointIndex in loop)
                        {
                            Point point = result.Points[pointIndex];
                            // The current count is the next free index; it is only used when the
                            // point is new.
                            var index = pointIndexes.Count;
                            if (pointIndexes.ContainsKey(point))
                            {
                                presentPoints.Add(pointIndexes[point]);
                            }
                            else
                            {
                                pointIndexes.Add(point, index);
                                presentPoints.Add(index);
                            }
                        }

                        // The first loop creates the face and any later loops are appended to it,
                        // keeping the triangulator's loop order.
                        if (addedFace == null)
                        {
                            addedFace = new Face(presentPoints);
                        }
                        else
                        {
                            addedFace.AddLoop(presentPoints);
                        }
                    }

                    facesToAdd.Add(addedFace);
                }
            }
            
            // Sorting by index rebuilds an array where each point's position equals its assigned
            // index. For example, triangles (p0,p1,p2) and (p0,p2,p3) give points p0..p3 and faces
            // [0,1,2] and [0,2,3].
            var pointsResult = pointIndexes.OrderBy(item => item.Value).Select(item => item.Key).ToArray();
            return new Polyeder(bimPlusObjectWithPolyeder.Polyeder.Color, pointsResult, facesToAdd);
        }
    }
}
