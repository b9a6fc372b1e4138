/*
 * Exposes a read-only subsoil for objects that carry one.
 */
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    public interface IHasSubsoil
    {
        Subsoil Subsoil { get; }
    }
}
