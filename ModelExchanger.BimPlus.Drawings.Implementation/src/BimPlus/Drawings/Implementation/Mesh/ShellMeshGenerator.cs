/*
 * Turns a closed boundary of curves into a triangle mesh through the native StructuralGeometry
 * library and copies it into a Polyeder. GenerateMesh builds a native 2D element from the curves,
 * closes its loop, lets the native mesh creator triangulate it, reads vertices and then faces
 * back, and finally deletes both native objects.
 */
using System;
using System.Collections.Generic;
using Infrastructure.Geometry;

using Infrastructure.Geometry.Curves;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Mesh
{
    /// <inheritdoc />
    /// <summary>
    /// Encapsulates the functionality to generate surface meshed from S2A.
    /// </summary>
    public sealed class ShellMeshGenerator : IShellMeshGenerator
    {

        public void GenerateMesh(IReadOnlyList<Curve> curves,Polyeder polyeder)
        {
            var shell = CreateShell(curves);
            // The mesh creator works on the shell handle, so the shell is deleted only after the
            // mesh, once all data has been read.
            var mesh = NativeMethods.NewMeshCreator(shell);
            // Vertices must go in before faces, because each face entry is a mesh vertex number
            // passed to the polyeder unchanged.
            AddVerticesToPolyeder(mesh, polyeder);
            AddFacesToPolyeder(mesh, polyeder);
            NativeMethods.DeleteObject(mesh);
            NativeMethods.DeleteObject(shell);
        }

        private UIntPtr CreateShell(IReadOnlyList<Curve> curves)
        {
            var shellptr = NativeMethods.New2DElement();
            foreach (var curve in curves)
            {
                AddCurve(shellptr, curve);
            }
            // The loop is closed only after every curve has been added, in list order, so the
            // curves are expected to form one connected boundary.
            NativeMethods.LoopDone(shellptr);
            return shellptr;
        }

        private void AddCurve(UIntPtr shell, Curve curve)
        {
            // Arcs are passed as three points (begin, intermediate, end). Every other curve type
            // becomes a straight segment from Begin to End, so any shape between those points is
            // dropped.
            if (curve is CircularArc arc)
            {
                NativeMethods.Add2DCircleArc(shell, new GeomVertexStruct(curve.Begin),
                    new GeomVertexStruct(arc.Intermediate), new GeomVertexStruct(arc.End));
            }
            else
            {
                NativeMethods.Add2DLine(shell, new GeomVertexStruct(curve.Begin), new GeomVertexStruct(curve.End));
            }
        }

        private void AddVerticesToPolyeder(UIntPtr mesh, Polyeder polyeder)
        {
            var vertexCount = NativeMethods.GetMeshVertexCount(mesh);
            for (int i = 0; i < vertexCount; i++)
            {
                NativeMethods.GetMeshVertex(mesh, i, out var vertex);
                polyeder.AddVertex(vertex.coordX, vertex.coordY, vertex.coordZ);
            }
        }

        private void AddFacesToPolyeder(UIntPtr mesh, Polyeder polyeder)
        {
            var faceCount = NativeMethods.GetMeshFaceCount(mesh);
            for (int i = 0; i < faceCount; i++)
            {
                NativeMethods.GetMeshFaceVertices(mesh, i, out var a, out var b, out var c);
                polyeder.AddFace(new[] { a, b, c });
            }
        }
    }
}
