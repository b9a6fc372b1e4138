/*
 * Contract for adding mesh geometry built from a list of curves into a given polyeder.
 */
using System.Collections.Generic;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Mesh
{
    public interface IShellMeshGenerator
    {
        void GenerateMesh(IReadOnlyList<Curve> curves, Polyeder polyeder);
    }
}
