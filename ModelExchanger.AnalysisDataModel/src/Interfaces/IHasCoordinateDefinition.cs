using ModelExchanger.AnalysisDataModel.Enums;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Interface to determine if related object has a coordinate definition.
    /// </summary>
    public interface IHasCoordinateDefinition
    {
        /// <summary>
        /// Gets or sets an enumeration that indicates whether the coordinate definition has a relative of absolute value.
        /// </summary>
        CoordinateDefinition CoordinateDefinition { get; set; }

        /// <summary>
        /// Gets or sets the origin of the coordinate definition.
        /// </summary>
        Origin Origin { get; set; }

        /// <summary>
        /// Gets (relative) or sets (relative) the coordinate of the start point of the component.
        /// </summary>
        double? StartPointRelative { get; set; }

        /// <summary>
        /// Gets or sets (relative) the coordinate of the end point of the hinge pane.
        /// </summary>
        double? EndPointRelative { get; set; }

        /// <summary>
        /// Gets or sets (absolute) the coordinate of the start point of the component.
        /// </summary>
        Length? StartPointAbsolute { get; set; }

        /// <summary>
        /// Gets or sets (absolute) the coordinate of the end point of the object.
        /// </summary>
        Length? EndPointAbsolute { get; set; }
    }
}
