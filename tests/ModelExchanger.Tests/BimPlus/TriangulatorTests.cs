/*
 * Triangulates a planar face that has an inner loop and checks the result by geometry alone. Every
 * output face must be a triangle, no triangle's centroid may fall inside the hole, and the
 * triangle areas must add up to the area of the ring.
 */
using System.Linq;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.WebViewer.Implementation.Geometry.Triangulator;
using Xunit;

namespace ModelExchanger.Tests.BimPlus
{
    public class TriangulatorTests
    {
        [Fact]
        public void SquareWithASquareHoleKeepsItsAreaAndLeavesTheHoleEmpty()
        {
            var polyeder = new Polyeder(0xFF0000u);
            int faceIndex = polyeder.AddFace(polyeder.AddVertex(new[] { new Point(0d, 0d, 0d), new Point(4d, 0d, 0d), new Point(4d, 4d, 0d), new Point(0d, 4d, 0d) }));
            // The hole's loop is added reversed, so it runs opposite to the outer loop.
            polyeder.Faces[faceIndex].AddLoopReversed(polyeder.AddVertex(new[] { new Point(1d, 1d, 0d), new Point(3d, 1d, 0d), new Point(3d, 3d, 0d), new Point(1d, 3d, 0d) }));
            var triangulator = new Triangulator(new TriangulatorAlgorithm(), new FaceDimensionsConverter(), new FaceDimensionsConverter(), new TriangulatorFilter());

            TriangulationThreeDResult result = triangulator.Triangulate(polyeder.Vertices, polyeder.Faces[0]);

            double area = 0d;
            foreach (var face in result.Faces)
            {
                var v = face.VertexIndexes.Select(i => result.Points[i]).ToArray();
                Assert.Equal(3, v.Length);
                double cx = v.Average(p => p.X.Meters), cy = v.Average(p => p.Y.Meters);
                Assert.False(cx > 1d && cx < 3d && cy > 1d && cy < 3d, "a triangle lies in the hole");
                // Half the cross product of two edges gives the triangle's signed area. The signed
                // values are summed and made absolute only at the end, so the total reaches 12
                // only when all triangles share one orientation.
                area += ((v[1].X.Meters - v[0].X.Meters) * (v[2].Y.Meters - v[0].Y.Meters) - (v[2].X.Meters - v[0].X.Meters) * (v[1].Y.Meters - v[0].Y.Meters)) / 2d;
            }
            // The 4 by 4 square minus the 2 by 2 hole: 16 - 4 = 12.
            Assert.Equal(12d, System.Math.Abs(area), 9);
        }
    }
}
