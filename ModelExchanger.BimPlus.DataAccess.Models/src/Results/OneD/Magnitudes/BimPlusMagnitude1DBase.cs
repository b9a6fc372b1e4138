/*
 * Base for 1D magnitudes. The constructor sets the kind, which has a private setter and so stays
 * fixed afterwards. IMagnitude.Extreme is implemented explicitly and forwards to the inherited
 * Extreme.
 */
using ModelExchanger.Shared.Models.Results;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;

namespace ModelExchanger.BimPlus.DataAccess.Models.Results.OneD.Magnitudes
{
    public abstract class BimPlusMagnitude1DBase : MagnitudeBase, IBimPlusMagnitude1D
    {
        protected BimPlusMagnitude1DBase(Magnitude1DType magnitude1DType)
        {
            this.Magnitude1DType = magnitude1DType;
        }

        public Magnitude1DType Magnitude1DType { get; private set; }

        string IMagnitude.Extreme { get => this.Extreme; set => this.Extreme = value; }
    }
}
