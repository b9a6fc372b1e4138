namespace ModelExchanger.BimPlus.DataAccess.Models.Extensions {
  using System;
  using Infrastructure.Geometry.Enums;

  public static class SurfaceDistributionVaryingExtensions {
    /// <summary>
    /// Source is the analysis data model enum, not the shared one. Maps Constant and Parabolic02 to
    /// Parabolic07 by name; a member added to either enum needs a case here, or conversion throws
    /// ArgumentOutOfRangeException for it.
    /// </summary>
    public static SurfaceDistributionVarying ToGeometrySurfaceDistributionVarying(this AnalysisDataModel.Enums.SurfaceDistributionVarying value) {
      switch (value) {
        case AnalysisDataModel.Enums.SurfaceDistributionVarying.Constant:
          return SurfaceDistributionVarying.Constant;
        case AnalysisDataModel.Enums.SurfaceDistributionVarying.Parabolic02:
          return SurfaceDistributionVarying.Parabolic02;
        case AnalysisDataModel.Enums.SurfaceDistributionVarying.Parabolic03:
          return SurfaceDistributionVarying.Parabolic03;
        case AnalysisDataModel.Enums.SurfaceDistributionVarying.Parabolic04:
          return SurfaceDistributionVarying.Parabolic04;
        case AnalysisDataModel.Enums.SurfaceDistributionVarying.Parabolic05:
          return SurfaceDistributionVarying.Parabolic05;
        case AnalysisDataModel.Enums.SurfaceDistributionVarying.Parabolic06:
          return SurfaceDistributionVarying.Parabolic06;
        case AnalysisDataModel.Enums.SurfaceDistributionVarying.Parabolic07:
          return SurfaceDistributionVarying.Parabolic07;
        default:
          throw new ArgumentOutOfRangeException(nameof(value), value, null);
      }
    }
  }
}
