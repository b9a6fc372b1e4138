using UnitsNet;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Four widths of a rib, left and right of the start-to-end x-axis, each given separately for
    /// force analysis and for the cross-section check.
    /// </summary>
    public interface IHasRibWidthGeneral<T>
    {
        /// <summary>
        /// Gets or sets the width towards the start point end of the x-axis, used for determining the forces.
        /// </summary>
        T WidthLeftForForces { get; set; }

        /// <summary>
        /// Gets or sets the width towards the start point end of the x-axis, used for the cross-section check.
        /// </summary>
        T WidthLeftForCheck { get; set; }

        /// <summary>
        /// Gets or sets the width towards the end point end of the x-axis, used for determining the forces.
        /// </summary>
        T WidthRightForForces { get; set; }

        /// <summary>
        /// Gets or sets the width towards the end point end of the x-axis, used for the cross-section check.
        /// </summary>
        T WidthRightForCheck { get; set; }
    }

    /// <summary>
    /// Same four rib widths as the general width interface, but as length quantities.
    /// </summary>
    public interface IHasRibWidthLengthGeneral<T>
    {
        /// <summary>
        /// Gets or sets the width towards the start point end of the x-axis (length), used for determining the forces.
        /// </summary>
        T WidthLeftForForcesLength { get; set; }

        /// <summary>
        /// Gets or sets the width towards the start point end of the x-axis (length), used for the cross-section check.
        /// </summary>
        T WidthLeftForCheckLength { get; set; }

        /// <summary>
        /// Gets or sets the width towards the end point end of the x-axis (length), used for determining the forces.
        /// </summary>
        T WidthRightForForcesLength { get; set; }

        /// <summary>
        /// Gets or sets the width towards the end point end of the x-axis (length), used for the cross-section check.
        /// </summary>
        T WidthRightForCheckLength { get; set; }
    }

    /// <summary>
    /// Provides width properties added to flooring systems to support the modeling of shell elements. Width is defined in metres.
    /// </summary>
    public interface IHasRibWidth : IHasRibWidthGeneral<double?>, IHasRibWidthLengthGeneral<Length?>
    {
        /// <summary>
        /// Gets or sets the effective width is used when checking the strength of plates.
        /// </summary>
        RibWidth EffectiveWidth { get; set; }

        /// <summary>
        /// Gets or sets the rib shape type.
        /// </summary>
        RibShape Position { get; set; }
    }
}
