/*
 * Checks the BimPlus drawing code against plain geometry using unit-free numbers. Shell meshes are
 * checked against a plate's known area, member drawings against an eight-vertex box, and the
 * constant and linear curve-load drawings against each other. One test measures native heap growth
 * through glibc's mallinfo2 while the shell mesher runs repeatedly. For that reason the class runs
 * in a collection with parallel runs disabled.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using ModelExchanger.BimPlus.Drawings.Contracts.Loads;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;
using ModelExchanger.BimPlus.Drawings.Implementation;
using ModelExchanger.BimPlus.Drawings.Implementation.Basic;
using ModelExchanger.BimPlus.Drawings.Implementation.Loads;
using ModelExchanger.BimPlus.Drawings.Implementation.Mesh;
using ModelExchanger.BimPlus.Drawings.Implementation.StructuralElements;
using UnitsNet;
using Xunit;

namespace ModelExchanger.Tests.BimPlus
{
    // Alone, so that no other test's native allocations fall into the measure of the mesher's.
    [CollectionDefinition(nameof(DrawingsTests), DisableParallelization = true)]
    [Collection(nameof(DrawingsTests))]
    public class DrawingsTests
    {
        /// <summary>
        /// Sums triangle areas. For each face it takes the product of its two edge vectors from the
        /// first vertex, which is a vector, and halves its magnitude. Every face must have exactly
        /// 3 vertices; any other face fails the test.
        /// </summary>
        private static double TrianglesArea(Polyeder polyeder)
        {
            return polyeder.Faces.Sum(face =>
            {
                var v = face.VertexIndexes.Select(i => polyeder.Vertices[i]).ToArray();
                Assert.Equal(3, v.Length);
                var a = new Vector(v[1].X - v[0].X, v[1].Y - v[0].Y, v[1].Z - v[0].Z);
                var b = new Vector(v[2].X - v[0].X, v[2].Y - v[0].Y, v[2].Z - v[0].Z);
                return (a * b).Magnitude / 2d;
            });
        }

        /// <summary>
        /// A closed loop of four lines in the plane z = 0, running p0→p1→p2→p3→p0. Its area is
        /// width × length; for example, 2 × 3 gives the 6 asserted below.
        /// </summary>
        private static Curve[] Rectangle(double width, double length)
        {
            var p0 = new Point(0d, 0d, 0d);
            var p1 = new Point(width, 0d, 0d);
            var p2 = new Point(width, length, 0d);
            var p3 = new Point(0d, length, 0d);
            return new Curve[] { new Line(p0, p1), new Line(p1, p2), new Line(p2, p3), new Line(p3, p0) };
        }

        [Fact]
        public void ShellMeshOfAPlateCoversItsArea()
        {
            // Sets the native library path before the mesher is first used.
            NativeMethods.SetDLLPath();
            var plate = new Polyeder(0xFF0000u);

            new ShellMeshGenerator().GenerateMesh(Rectangle(2d, 3d), plate);

            // A rectangle needs at least two triangles to be covered, and the triangles together
            // must cover all 6 m².
            Assert.True(plate.FacesCount >= 2);
            Assert.Equal(6d, TrianglesArea(plate), 6);
        }

        /// <summary>
        /// Laid out field by field in the order of glibc's struct mallinfo2, using nuint for its
        /// size_t fields. The return value is read by position, so the field order must not change.
        /// </summary>
        private struct MallInfo2
        {
            public nuint Arena, Ordblks, Smblks, Hblks, Hblkhd, Usmblks, Fsmblks, Uordblks, Fordblks, Keepcost;
        }

        /// <summary>
        /// This entry point comes from glibc, so the test depends on a libc that exports mallinfo2.
        /// </summary>
        [DllImport("libc")]
        private static extern MallInfo2 mallinfo2();

        [Fact]
        public void ShellMeshesLeaveNoNativeMemoryBehind()
        {
            // 500 points at angles i·π/250 go once around the unit circle, since 500 × π/250 = 2π.
            // The modulo joins the last point back to the first to close the loop.
            var points = Enumerable.Range(0, 500).Select(i => new Point(Math.Cos(i * Math.PI / 250d), Math.Sin(i * Math.PI / 250d), 0d)).ToArray();
            var loop = points.Select((p, i) => (Curve)new Line(p, points[(i + 1) % points.Length])).ToArray();
            var generator = new ShellMeshGenerator();
            // A warm-up run before the first measurement keeps one-time native allocations out of
            // the difference.
            generator.GenerateMesh(loop, new Polyeder(0xFF0000u));

            var before = mallinfo2();
            for (int i = 0; i < 1000; i++)
                generator.GenerateMesh(loop, new Polyeder(0xFF0000u));
            var after = mallinfo2();

            // Uordblks counts heap bytes in use and Hblkhd counts bytes in mmapped blocks. Over
            // 1000 runs their sum may grow by less than 10,000,000 bytes, which is under 10,000
            // bytes per run on average.
            Assert.True(after.Uordblks + after.Hblkhd < before.Uordblks + before.Hblkhd + 10_000_000u);
        }

        [Fact]
        public void ShellSurfaceMemberDrawingIsMeshedAndAPlainOneIsOneFace()
        {
            var drawing = new StructuralSurfaceMemberDrawing(new ShellMeshGenerator());
            StructuralSurfaceMemberDrawingParameters Parameters(bool isShell) =>
                new StructuralSurfaceMemberDrawingParameters(new Loop(Rectangle(2d, 3d)), isShell, Length.Zero, Length.FromMeters(0.2), SurfaceAlignment.Middle, 5u, new Loop[0]);

            // As a shell, the 2 × 3 plate is meshed into triangles covering 6 m². As a plain
            // surface it is drawn as a single face.
            Assert.Equal(6d, TrianglesArea(drawing.Draw(Parameters(true))), 6);
            Assert.Single(drawing.Draw(Parameters(false)).Faces);
        }

        [Fact]
        public void MemberDrawingIsABoxAlongTheBeam()
        {
            var parameters = new StructuralCurveMemberDrawingParameters(0x00FF00u,
                                                                        new CoordinateSystemAdjustment(CoordinateSystemAdjustmentType.None, Length.Zero, Length.Zero, Length.Zero, Angle.Zero),
                                                                        new Line(new Point(0d, 0d, 0d), new Point(5d, 0d, 0d)));

            var polyeder = new StructuralCurveMemberDrawing(new CurveDrawing(), new GlobalDrawingParameters()).Draw(parameters);

            // A straight member is drawn as a box with 8 corners and 6 faces. Its X extent must
            // run exactly from 0 to 5 m along the line.
            Assert.Equal(8, polyeder.VerticesCount);
            Assert.Equal(6, polyeder.FacesCount);
            Assert.Equal(0d, polyeder.Vertices.Min(v => v.X.Meters), 9);
            Assert.Equal(5d, polyeder.Vertices.Max(v => v.X.Meters), 9);
        }

        [Fact]
        public void ConstantCurveLoadIsDrawnOnTheSameSideAsAnEqualLinearOne()
        {
            var global = new GlobalDrawingParameters();
            var drawing = new StructuralCurveActionDrawing(global, new ArrowDrawing(global));
            Polyeder Draw(double? value2) =>
                drawing.Draw(new StructuralCurveActionDrawingParameters(new Line(new Point(0d, 0d, 0d), new Point(5d, 0d, 0d)), 0xFF0000u, 1d, Axis.Z, Origin.Begin, 10d, value2, false, false, 10d));

            // A null second value gives a constant load. A second value of 10 gives a linear load
            // whose two ends are both 10, the same size as the constant one.
            Polyeder constant = Draw(null);
            Polyeder linear = Draw(10d);

            // The lowest and highest Z of both drawings must agree to 9 decimals, so both loads
            // are drawn on the same side of the line.
            Assert.Equal(linear.Vertices.Min(v => v.Z.Meters), constant.Vertices.Min(v => v.Z.Meters), 9);
            Assert.Equal(linear.Vertices.Max(v => v.Z.Meters), constant.Vertices.Max(v => v.Z.Meters), 9);
        }
    }
}
