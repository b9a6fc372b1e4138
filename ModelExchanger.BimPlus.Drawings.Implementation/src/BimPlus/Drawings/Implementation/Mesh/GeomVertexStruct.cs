using Infrastructure.Geometry;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Mesh
{
    /// <summary>
    /// Representation of vertex coordinates.
    /// </summary>
    public struct GeomVertexStruct
    {
        /// <summary>
        /// Id.
        /// </summary>
        public readonly int id;


        /// <summary>
        /// x coordinate.
        /// </summary>
        public readonly double coordX;

        /// <summary>
        /// y coordinate.
        /// </summary>
        public readonly double coordY;

        /// <summary>
        /// z coordinate.
        /// </summary>
        public readonly double coordZ;

        /// <summary>
        /// The id is always 0 for vertices sent to the native library. Field order and types set
        /// the memory layout passed across the native boundary.
        /// </summary>
        public GeomVertexStruct(double coordX, double coordY, double coordZ)
        {
            id = 0;
            this.coordX = coordX;
            this.coordY = coordY;
            this.coordZ = coordZ;
        }

        /// <summary>
        /// Coordinates are passed in metres, so the mesh vertices read back are also in metres.
        /// </summary>
        public GeomVertexStruct(Point point) : this(point.X.Meters, point.Y.Meters, point.Z.Meters)
        {
        }
    }
}
