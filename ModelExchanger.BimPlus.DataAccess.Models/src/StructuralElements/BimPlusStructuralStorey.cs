/*
 * Storey as a named object with a height level.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    public sealed class BimPlusStructuralStorey : BimPlusObjectAbstract
    {
        public double HeightLevel { get; set; }
    }
}
