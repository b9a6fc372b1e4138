// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
namespace Infrastructure.Geometry.Core
{
    /// <summary>
    /// Tolerances used by the geometry computations.
    /// </summary>
    internal static class Tolerance
    {
        /// <summary>Lengths below this many metres count as zero.</summary>
        internal const double Length = 1e-9;

        /// <summary>Relative positions closer than this count as equal.</summary>
        internal const double Position = 1e-9;
    }
}
