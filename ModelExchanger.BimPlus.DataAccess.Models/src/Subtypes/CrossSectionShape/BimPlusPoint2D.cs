/*
 * 2D point of a cross-section outline.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Subtypes.CrossSectionShape
{
    public sealed class BimPlusPoint2D
    {
        public double CoordinateX { get; set; }
        public double CoordinateY { get; set; }
    }
}
