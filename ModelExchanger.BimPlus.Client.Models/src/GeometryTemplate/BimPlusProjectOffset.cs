/*
 * Immutable X, Y and Z offsets set once by the constructor. Any double is accepted, including
 * negative values and NaN.
 */
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.Client.Models.GeometryTemplate
{
    public sealed class BimPlusProjectOffset
    {
        public BimPlusProjectOffset(double offsetX, double offsetY, double offsetZ)
        {
            OffsetX = offsetX;
            OffsetY = offsetY;
            OffsetZ = offsetZ;
        }

        public double OffsetX { get; }
        public double OffsetY { get; }
        public double OffsetZ { get; }
    }
}
