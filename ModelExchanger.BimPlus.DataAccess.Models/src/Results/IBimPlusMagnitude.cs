using ModelExchanger.Shared.Models.Results;

namespace ModelExchanger.BimPlus.DataAccess.Models.Results
{
    /// <summary>
    /// Common base of the node and 1D result magnitudes, so a section or a mapping can hold either.
    /// </summary>
    public interface IBimPlusMagnitude : IMagnitude
    {
    }
}
