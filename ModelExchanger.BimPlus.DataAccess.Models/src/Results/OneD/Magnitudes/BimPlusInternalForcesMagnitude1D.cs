/*
 * Internal forces magnitude at a section with six components: N, Vy, Vz, Mx, My and Mz. Both
 * constructors tag the instance with Magnitude1DType.InternalForces through the base. The full
 * constructor chains to the empty one and then assigns all six values.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;
namespace ModelExchanger.BimPlus.DataAccess.Models.Results.OneD.Magnitudes
{
    public sealed class BimPlusInternalForcesMagnitude1D : BimPlusMagnitude1DBase
    {
        public double N { get; set; }

        public double Vy { get; set; }

        public double Vz { get; set; }

        public double Mx { get; set; }

        public double My { get; set; }

        public double Mz { get; set; }

        public BimPlusInternalForcesMagnitude1D() : base(Magnitude1DType.InternalForces)
        {
        }

        public BimPlusInternalForcesMagnitude1D(double n, double vy, double vz, double mx, double my, double mz) : this()
        {
            this.N = n;
            this.Vy = vy;
            this.Vz = vz;
            this.Mx = mx;
            this.My = my;
            this.Mz = mz;
        }
    }
}
