using UnitsNet;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// Immutable offset of a project's coordinate system; the parameterless constructor gives no
    /// offset.
    /// </summary>
    public sealed class BimPlusApiProjectOffset
    {
        public BimPlusApiProjectOffset()
            : this(Length.Zero, Length.Zero, Length.Zero)
        {
        }

        public BimPlusApiProjectOffset(Length offsetX, Length offsetY, Length offsetZ)
        {
            OffsetX = offsetX;
            OffsetY = offsetY;
            OffsetZ = offsetZ;
        }

        public Length OffsetX { get; }
        public Length OffsetY { get; }
        public Length OffsetZ { get; }
    }
}
