/*
 * Converts the shared-models SurfaceDistribution enum to the geometry enum of the same name,
 * mapping each of the four members by name rather than by underlying number.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Extensions {
  using System;
  using Infrastructure.Geometry.Enums;

  public static class SurfaceDistributionExtensions {
    public static SurfaceDistribution ToGeometrySurfaceDistribution(this Shared.Models.Enums.SurfaceDistribution value) {
      switch (value) {
        case Shared.Models.Enums.SurfaceDistribution.Uniform:
          return SurfaceDistribution.Uniform;
        case Shared.Models.Enums.SurfaceDistribution.DirectionX:
          return SurfaceDistribution.DirectionX;
        case Shared.Models.Enums.SurfaceDistribution.DirectionY:
          return SurfaceDistribution.DirectionY;
        case Shared.Models.Enums.SurfaceDistribution.DirectionXY:
          return SurfaceDistribution.DirectionXY;
        // Any other value, such as an integer cast to the enum or a member added to it without a
        // case here, throws instead of mapping.
        default:
          throw new ArgumentOutOfRangeException(nameof(value), value, null);
      }
    }
  }
}
