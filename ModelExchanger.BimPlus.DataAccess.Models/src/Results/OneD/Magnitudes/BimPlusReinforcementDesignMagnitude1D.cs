/*
 * Carries seventeen reinforcement-design values for one section of a 1D result as a settable data
 * object. Both constructors tag it ReinforcementDesign through the base: the full constructor
 * chains to the parameterless one first, so the tag is in place before its seventeen arguments are
 * copied into the properties of the same names.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;

namespace ModelExchanger.BimPlus.DataAccess.Models.Results.OneD.Magnitudes
{
    /// <summary>
    /// Reinforcement design values at a section. The type tag is fixed to ReinforcementDesign.
    /// </summary>
    public sealed class BimPlusReinforcementDesignMagnitude1D : BimPlusMagnitude1DBase
    {
        public double AsReq { get; set; }

        public double AsReqBar { get; set; }

        public double AswmProv { get; set; }

        public double AswmReq { get; set; }

        public double AsyReq { get; set; }

        public double AsyReqBar { get; set; }

        public double AsyReqBarMinus { get; set; }

        public double AsyReqBarPlus { get; set; }

        public double AsyReqMinus { get; set; }

        public double AsyReqPlus { get; set; }

        public double AszReq { get; set; }

        public double AszReqBar { get; set; }

        public double AszReqBarMinus { get; set; }

        public double AszReqBarPlus { get; set; }

        public double AszReqPlus { get; set; }

        public double ReinfReq { get; set; }

        public double ShearReinf { get; set; }

        /// <summary>
        /// Every value starts at 0.0 until it is set, either through a property or by the full
        /// constructor.
        /// </summary>
        public BimPlusReinforcementDesignMagnitude1D()
            : base(Magnitude1DType.ReinforcementDesign)
        {
        }

        /// <summary>
        /// The parameter order here differs from the property declaration order. Callers must pass
        /// the values in exactly this order, because every parameter is a double and a mix-up will
        /// not cause a compile error.
        /// </summary>
        public BimPlusReinforcementDesignMagnitude1D(
            double aszReqPlus,
            double aszReqBarPlus,
            double aszReqBarMinus,
            double asyReqPlus,
            double asyReqBarPlus,
            double asyReqMinus,
            double asyReqBarMinus,
            double aszReq,
            double aszReqBar,
            double asyReq,
            double asyReqBar,
            double asReq,
            double asReqBar,
            double reinfReq,
            double aswmReq,
            double aswmProv,
            double shearReinf)
            : this()
        {
            this.AszReqPlus = aszReqPlus;
            this.AszReqBarPlus = aszReqBarPlus;
            this.AszReqBarMinus = aszReqBarMinus;
            // The y group comes in Plus, BarPlus, Minus, BarMinus order, while the z group above
            // ends after BarMinus with no Minus value, so the two groups do not line up position
            // for position.
            this.AsyReqPlus = asyReqPlus;
            this.AsyReqBarPlus = asyReqBarPlus;
            this.AsyReqMinus = asyReqMinus;
            this.AsyReqBarMinus = asyReqBarMinus;
            // Next come the unsigned z and y values, each followed by its Bar variant, and then
            // the As and AsReqBar pair.
            this.AszReq = aszReq;
            this.AszReqBar = aszReqBar;
            this.AsyReq = asyReq;
            this.AsyReqBar = asyReqBar;
            this.AsReq = asReq;
            this.AsReqBar = asReqBar;
            this.ReinfReq = reinfReq;
            // AswmReq precedes AswmProv here, the reverse of their declaration order, so these two
            // arguments are the easiest to swap.
            this.AswmReq = aswmReq;
            this.AswmProv = aswmProv;
            this.ShearReinf = shearReinf;
        }
    }
}
