// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
namespace Infrastructure.Geometry.Enums
{
    /// <summary>
    /// How sample positions are laid out along a curve.
    /// </summary>
    public enum PositionControl
    {
        /// <summary>The curve's defining points are kept exactly.</summary>
        Exact,

        /// <summary>Positions a fixed distance apart, centred on the curve.</summary>
        Middle,

        /// <summary>Positions a fixed distance apart, starting at the begin.</summary>
        Begin,

        /// <summary>Positions a fixed distance apart from the begin, plus the end.</summary>
        BeginAndEnd,

        /// <summary>Evenly spread positions from begin to end, spacing stretched to fit the length.</summary>
        Elastic,

        /// <summary>The defining points, with evenly spread positions between them at most a distance apart.</summary>
        ControlOnPoints
    }
}
