namespace ModelExchanger.BimPlus.DataAccess.Models.Extensions {
  using System;
  using Infrastructure.Geometry.Enums;

  /// <summary>
  /// Maps each exchange-model surface distribution to the geometry enum member of the same name;
  /// any other value, such as an undefined cast integer, throws ArgumentOutOfRangeException.
  /// </summary>
  public static class SurfaceDistributionExtensions {
    public static SurfaceDistribution ToGeometrySurfaceDistribution(this Shared.Models.Enums.SurfaceDistribution value) {
      switch (value) {
        case Shared.Models.Enums.SurfaceDistribution.All:
          return SurfaceDistribution.All;
        case Shared.Models.Enums.SurfaceDistribution.Positive:
          return SurfaceDistribution.Positive;
        case Shared.Models.Enums.SurfaceDistribution.Negative:
          return SurfaceDistribution.Negative;
        case Shared.Models.Enums.SurfaceDistribution.None:
          return SurfaceDistribution.None;
        default:
          throw new ArgumentOutOfRangeException(nameof(value), value, null);
      }
    }
  }
}
