/*
 * Immutable carrier of the raw text that a curve source provides. It holds semicolon-separated
 * node names and the segment text. It also holds a fallback shape that is used only when there is
 * no segment text. Sources that have coordinates instead of named nodes fill the
 * semicolon-separated coordinate lists.
 */
namespace ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters
{
    public sealed class CurveResolverData
    {
        public CurveResolverData(string nodes, string segments, string shape = null, string coordinatesX = null,
            string coordinatesY = null, string coordinatesZ = null)
        {
            Nodes = nodes;
            Segments = segments;
            Shape = shape;
            CoordinatesX = coordinatesX;
            CoordinatesY = coordinatesY;
            CoordinatesZ = coordinatesZ;
        }

        public string Nodes { get; }
        public string Segments { get; }
        public string Shape { get; }
        public string CoordinatesX { get; }
        public string CoordinatesY { get; }
        public string CoordinatesZ { get; }
    }
}
