/*
 * Local coordinate system adjustment: a system choice of type TType, a rotation, and optional X, Y
 * and Z values.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Subtypes
{
    public class BimPlusLCSAdjustment<TType>
    {
        public TType LCS { get; set; }
        public double Rotation { get; set; }
        public double? X { get; set; }
        public double? Y { get; set; }
        public double? Z { get; set; }
    }
}
