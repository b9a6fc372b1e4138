/*
 * Pairs one byte polyeder with its project offset. Both are fixed at construction, and the
 * constructor does not reject null for either.
 */
using ModelExchanger.BimPlus.Client.Models.GeometryTemplate;

namespace ModelExchanger.BimPlus.Client.Models
{
    public sealed class BimPlusGeometryObject
    {
        public BimPlusGeometryObject(BimPlusProjectOffset projectOffSet, BimPlusBytePolyeder polyeder)
        {
            this.ProjectOffSet = projectOffSet;
            this.Polyeder = polyeder;
        }

        public BimPlusProjectOffset ProjectOffSet { get; }
        public BimPlusBytePolyeder Polyeder { get; }
    }
}
