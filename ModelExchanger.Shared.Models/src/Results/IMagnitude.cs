/*
 * Exposes a settable string label named Extreme.
 */
namespace ModelExchanger.Shared.Models.Results
{
    public interface IMagnitude
    {
        string Extreme { get; set; }
    }
}
