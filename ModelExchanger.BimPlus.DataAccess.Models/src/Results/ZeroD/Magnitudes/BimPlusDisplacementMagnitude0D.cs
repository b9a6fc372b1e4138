/*
 * Node displacement magnitude with three translations Ux, Uy and Uz, a UTotal, and three rotations
 * Fix, Fiy and Fiz. UTotal is stored as given and is not computed from the components.
 */
using ModelExchanger.Shared.Models.Results;

namespace ModelExchanger.BimPlus.DataAccess.Models.Results.ZeroD.Magnitudes
{
    public sealed class BimPlusDisplacementMagnitude0D : MagnitudeBase, IBimPlusMagnitude0D
    {
        public double Ux { get; set; }

        public double Uy { get; set; }

        public double Uz { get; set; }

        public double UTotal { get; set; }

        public double Fix { get; set; }

        public double Fiy { get; set; }

        public double Fiz { get; set; }

        public BimPlusDisplacementMagnitude0D()
        {
        }

        /// <summary>
        /// Assigns all seven values directly without any checks.
        /// </summary>
        public BimPlusDisplacementMagnitude0D(double ux, double uy, double uz, double uTotal, double fix, double fiy, double fiz)
        {
            this.Ux = ux;
            this.Uy = uy;
            this.Uz = uz;
            this.UTotal = uTotal;
            this.Fix = fix;
            this.Fiy = fiy;
            this.Fiz = fiz;
        }

        /// <summary>
        /// Explicit IMagnitude implementation that forwards to the Extreme inherited from
        /// MagnitudeBase.
        /// </summary>
        string IMagnitude.Extreme { get => this.Extreme; set => this.Extreme = value; }
    }
}
