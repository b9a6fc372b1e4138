namespace ModelExchanger.BimPlus.DataAccess.Models.Extensions {
  using System;
  using Infrastructure.Geometry.Enums;

  public static class SurfaceDistributionVaryingExtensions {
    /// <summary>
    /// Source is the analysis data model enum, not the shared one. Maps Constant and GlobalX to
    /// DirectionXY by name; a member added to either enum needs a case here, or conversion throws
    /// ArgumentOutOfRangeException for it.
    /// </summary>
    public static SurfaceDistributionVarying ToGeometrySurfaceDistributionVarying(this AnalysisDataModel.Enums.SurfaceDistributionVarying value) {
      switch (value) {
        case AnalysisDataModel.Enums.SurfaceDistributionVarying.Constant:
          return SurfaceDistributionVarying.Constant;
        case AnalysisDataModel.Enums.SurfaceDistributionVarying.GlobalX:
          return SurfaceDistributionVarying.GlobalX;
        case AnalysisDataModel.Enums.SurfaceDistributionVarying.GlobalY:
          return SurfaceDistributionVarying.GlobalY;
        case AnalysisDataModel.Enums.SurfaceDistributionVarying.GlobalZ:
          return SurfaceDistributionVarying.GlobalZ;
        case AnalysisDataModel.Enums.SurfaceDistributionVarying.LocalX:
          return SurfaceDistributionVarying.LocalX;
        case AnalysisDataModel.Enums.SurfaceDistributionVarying.LocalY:
          return SurfaceDistributionVarying.LocalY;
        case AnalysisDataModel.Enums.SurfaceDistributionVarying.Radial:
          return SurfaceDistributionVarying.Radial;
        case AnalysisDataModel.Enums.SurfaceDistributionVarying.DirectionXY:
          return SurfaceDistributionVarying.DirectionXY;
        default:
          throw new ArgumentOutOfRangeException(nameof(value), value, null);
      }
    }
  }
}
