/*
 * Marks a magnitude as one-dimensional and exposes its read-only Magnitude1DType, so consumers can
 * tell the kinds apart.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;

namespace ModelExchanger.BimPlus.DataAccess.Models.Results.OneD.Magnitudes
{
    public interface IBimPlusMagnitude1D : IBimPlusMagnitude
    {
        Magnitude1DType Magnitude1DType { get; }
    }
}
