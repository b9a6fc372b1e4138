/*
 * Contract for mapping 2D vertices back to 3D points, using the original 3D points as reference.
 */
using System.Collections.Generic;
using Infrastructure.Geometry;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry.Triangulator
{
    public interface IFaceTwoDToThreeDConverter
    {
        IReadOnlyList<Point> TransformToThreeD(IReadOnlyList<Vertex2D> vertices, IReadOnlyList<Point> originalPoints);
    }
}
