/*
 * Contract for flattening a list of polyeder points into one double array.
 */
using System.Collections.Generic;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
    public interface IThreeJsVerticesConverter
    {
        double[] Convert(IReadOnlyList<Point> polyederVertices);
    }
}
