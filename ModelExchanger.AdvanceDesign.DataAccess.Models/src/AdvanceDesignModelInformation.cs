/*
 * Carries the model header values as settable properties. The coordinate systems, source
 * application and unit system are fixed values that every instance returns. The object identifier
 * comes from the base class as the row number.
 */
using System;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;
using ModelExchanger.AnalysisDataModel.Enums;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models
{
  public sealed class AdvanceDesignModelInformation : AdvanceDesignObjectBase
  {
    public int? Version { get; set; }
    public string Language { get; set; }
    public string Title { get; set; }
    /// <summary>
    /// The unit properties are plain strings, and this class neither parses nor checks them.
    /// </summary>
    public string LengthUnit { get; set; }
    public string LoadUnit { get; set; }
    public string MassUnit { get; set; }
    public string AngleUnit { get; set; }
    public string TimeUnit { get; set; }
    public string MomentUnit { get; set; }
    public string Workspace { get; set; }
    public string Rigidity { get; set; }
    public int? VerticalAxis { get; set; }
    /// <summary>
    /// Fixed values, unaffected by VerticalAxis: the default local system and a Z-vertical global
    /// system.
    /// </summary>
    public LocalCoordinateSystem LocalCoordinateSystem => LocalCoordinateSystem.Default;
    public GlobalCoordinateSystem GlobalCoordinateSystem => GlobalCoordinateSystem.ZVertical;
    public string SourceApplication => "Advance Design";
    public SystemOfUnits SystemOfUnits => SystemOfUnits.Metric;
  }
}
