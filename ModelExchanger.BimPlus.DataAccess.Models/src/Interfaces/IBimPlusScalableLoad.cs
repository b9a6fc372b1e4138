/*
 * Ties a load to its load case and exposes a read-only scale factor.
 */
using ModelExchanger.BimPlus.DataAccess.Models.Loads;

namespace ModelExchanger.BimPlus.DataAccess.Models.Interfaces
{
    public interface IBimPlusScalableLoad
    {
        BimPlusStructuralLoadCase LoadCase { get; set; }

        double ScaleValue { get; }
    }
}
