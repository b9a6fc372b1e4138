/*
 * Flattens vertices into consecutive millimetre triples ordered X, Z, −Y. For example, point
 * (1,2,3) mm becomes 1, 3, −2.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using System.Linq;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
    public sealed class ThreeJsVerticesConverter : IThreeJsVerticesConverter
    {
        public double[] Convert(IReadOnlyList<Point> polyederVertices)
        {
            return polyederVertices
                .Select(v => new[] { v.X.Millimeters, v.Z.Millimeters, -v.Y.Millimeters })
                .SelectMany(v => v)
                .ToArray();
        }
    }
}
