/*
 * Holds seven displacement and rotation values for one section of a 1D result as a settable data
 * object. Both constructors reach base(Magnitude1DType.Deformation), the full one by chaining to
 * the parameterless one, so the tag is set before any value is copied in.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;

namespace ModelExchanger.BimPlus.DataAccess.Models.Results.OneD.Magnitudes
{
    /// <summary>
    /// Deformation at a section. The components match the 0D displacement values, and the type tag
    /// is fixed to Deformation.
    /// </summary>
    public sealed class BimPlusDeformationMagnitude1D : BimPlusMagnitude1DBase
    {
        public double Ux { get; set; }

        public double Uy { get; set; }

        public double Uz { get; set; }

        /// <summary>
        /// UTotal is stored as given and not derived from the components, so passing ux 3, uy 4, uz
        /// 0, uTotal 0 leaves UTotal at 0 rather than 5.
        /// </summary>
        public double UTotal { get; set; }

        public double Fix { get; set; }

        public double Fiy { get; set; }

        public double Fiz { get; set; }

        public BimPlusDeformationMagnitude1D() : base(Magnitude1DType.Deformation)
        {
        }

        public BimPlusDeformationMagnitude1D(double ux, double uy, double uz, double uTotal, double fix, double fiy, double fiz) : this()
        {
            this.Ux = ux;
            this.Uy = uy;
            this.Uz = uz;
            this.UTotal = uTotal;
            this.Fix = fix;
            this.Fiy = fiy;
            this.Fiz = fiz;
        }
    }
}
