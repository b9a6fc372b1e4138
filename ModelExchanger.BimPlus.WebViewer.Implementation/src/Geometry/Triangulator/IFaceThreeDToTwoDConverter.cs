/*
 * Contract for projecting a list of 3D points to a list of 2D vertices.
 */
using System.Collections.Generic;
using Infrastructure.Geometry;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry.Triangulator
{
    public interface IFaceThreeDToTwoDConverter
    {
        IReadOnlyList<Vertex2D> TransformPointsToTwoD(IReadOnlyList<Point> vertices);
    }
}
