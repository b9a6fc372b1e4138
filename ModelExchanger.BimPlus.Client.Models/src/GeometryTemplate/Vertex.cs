/*
 * Immutable 3D point whose X, Y and Z are set once by the constructor.
 */
namespace ModelExchanger.BimPlus.Client.Models.GeometryTemplate
{
    public sealed class Vertex
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Vertex(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
