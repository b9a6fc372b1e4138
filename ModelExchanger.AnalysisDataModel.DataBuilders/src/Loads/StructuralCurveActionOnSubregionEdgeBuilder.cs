/*
 * Builds a StructuralCurveAction on one edge of a surface member subregion, referenced by the
 * region and an edge index through CurveStructuralReferenceOnSubregionEdge. The With methods store
 * the region, edge, eccentricities and direction vector components and return the same builder.
 * CreateObject reads that state and the base builder's Id, Name and LoadCase. It sets the
 * remaining properties of the action to constants, except ParentId, which is a new Guid on each
 * call.
 */
using ModelExchanger.AnalysisDataModel.DataBuilders.Loads.Base;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
  public sealed class StructuralCurveActionOnSubregionEdgeBuilder :
    StructuralCurveActionBaseBuilder<StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>,
    ActionDirection, ForcePerLength, StructuralCurveActionOnSubregionEdgeBuilder>
  {
    /// <summary>
    /// Region whose edge is loaded; built by StructuralSurfaceMemberRegionBuilder.Create() unless
    /// WithSubregion is called.
    /// </summary>
    private StructuralSurfaceMemberRegion subRegion = StructuralSurfaceMemberRegionBuilder.Create();
    /// <summary>
    /// Edge index within the region, 2 by default; WithSubregionEdge stores any int without a range
    /// check.
    /// </summary>
    private int edge = 2;
    private Length eccentricityEy = Length.Zero;
    private Length eccentricityEz = Length.Zero;

    private ForcePerLength? directionX;

    private ForcePerLength? directionY;

    private ForcePerLength? directionZ;

    private ForcePerLength? directionX2;

    private ForcePerLength? directionY2;

    private ForcePerLength? directionZ2;

    protected override StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge> CreateObject()
    {
      // Every built action gets the same constants beside the stored fields: a 4 kN/m first value
      // and 1.5 kN/m Value2, direction X, Trapezoidal distribution, global relative coordinates,
      // and absolute points at 2 m and 2.5 m from the start.
      var o = new StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>(Id,
        Name,
        CurveForceAction.SubregionEdge,
        ForcePerLength.FromKilonewtonsPerMeter(4),
        LoadCase,
        new CurveStructuralReferenceOnSubregionEdge(subRegion, edge))
      {
        CoordinateDefinition = CoordinateDefinition.Relative,
        CoordinateSystem = CoordinateSystem.Global,
        Type = ActionLoadType.Standard,
        Direction = ActionDirection.X,
        Value2 = ForcePerLength.FromKilonewtonsPerMeter(1.5),
        Distribution = CurveDistribution.Trapezoidal,
        EccentricityEy = eccentricityEy,
        EccentricityEz = eccentricityEz,
        StartPointAbsolute = Length.FromMeters(2),
        EndPointAbsolute = Length.FromMeters(2.5),
        LoadCase = LoadCase,
        Extent = ExtentOfForceOnBeam.UntilTheEnd,
        Location = Location.Length,
        ParentId = System.Guid.NewGuid(),
        EndPointRelative = null,
        StartPointRelative = null,
        Origin = Origin.FromStart,
        DirectionVectorX = directionX,
        DirectionVectorY = directionY,
        DirectionVectorZ = directionZ,
        DirectionVectorX2 = directionX2,
        DirectionVectorY2 = directionY2,
        DirectionVectorZ2 = directionZ2
      };
      return o;
    }

    public StructuralCurveActionOnSubregionEdgeBuilder WithSubregion(StructuralSurfaceMemberRegion value)
    {
      subRegion = value;
      return this;
    }

    public StructuralCurveActionOnSubregionEdgeBuilder WithSubregionEdge(int value)
    {
      edge = value;
      return this;
    }

    public StructuralCurveActionOnSubregionEdgeBuilder WithDirectionVector(ForcePerLength x, ForcePerLength y, ForcePerLength z,
      ForcePerLength? x2 = null,
      ForcePerLength? y2 = null,
      ForcePerLength? z2 = null)
    {
      WithValue(ForcePerLength.Zero);
      WithDirection(ActionDirection.Vector);
      // For example, WithDirectionVector(a, b, c) leaves all end components null and gives
      // Uniform, while WithDirectionVector(a, b, c, d, e, f) gives Trapezoidal.
      Distribution = x2.HasValue && y2.HasValue && z2.HasValue ? CurveDistribution.Trapezoidal : CurveDistribution.Uniform;
      directionX = x;
      directionY = y;
      directionZ = z;
      directionX2 = x2;
      directionY2 = y2;
      directionZ2 = z2;
      return this;
    }

    public StructuralCurveActionOnSubregionEdgeBuilder WithEccentricityEy(Length value)
    {
      // Eccentricities start at zero and are copied into the action unchanged.
      eccentricityEy = value;
      return this;
    }

    public StructuralCurveActionOnSubregionEdgeBuilder WithEccentricityEz(Length value)
    {
      eccentricityEz = value;
      return this;
    }
  }
}
