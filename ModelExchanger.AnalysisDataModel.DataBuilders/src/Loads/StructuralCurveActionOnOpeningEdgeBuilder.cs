/*
 * Builds a StructuralCurveAction whose load acts on one edge of a surface member opening. The With
 * methods store the opening, its edge index, the eccentricities and the direction vector
 * components, and each returns the same builder for chaining. CreateObject combines this state
 * with Id, Name and LoadCase from the base builder and with a fixed set of further property
 * values, and draws a fresh ParentId on every call.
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
  public sealed class StructuralCurveActionOnOpeningEdgeBuilder :
    StructuralCurveActionBaseBuilder<StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>,
    ActionDirection, ForcePerLength, StructuralCurveActionOnOpeningEdgeBuilder>
  {
    /// <summary>
    /// Opening that owns the loaded edge; a default from
    /// StructuralSurfaceMemberOpeningBuilder.Create() is used until WithOpening replaces it.
    /// </summary>
    private StructuralSurfaceMemberOpening opening = StructuralSurfaceMemberOpeningBuilder.Create();
    /// <summary>
    /// Edge index within the opening, 2 unless WithOpeningEdge stores another value; no range check
    /// is made.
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

    protected override StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge> CreateObject()
    {
      // Besides the stored fields, every built action gets the same constants: a 4 kN/m first
      // value and 1.5 kN/m Value2, direction X, Trapezoidal distribution, global relative
      // coordinates, and absolute points at 2 m and 2.5 m measured from the start.
      var o = new StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>(Id,
        Name,
        CurveForceAction.OpeningEdge,
        ForcePerLength.FromKilonewtonsPerMeter(4),
        LoadCase,
        new CurveStructuralReferenceOnOpeningEdge(opening, edge))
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

    public StructuralCurveActionOnOpeningEdgeBuilder WithOpening(StructuralSurfaceMemberOpening value)
    {
      opening = value;
      return this;
    }

    public StructuralCurveActionOnOpeningEdgeBuilder WithOpeningEdge(int value)
    {
      edge = value;
      return this;
    }

    public StructuralCurveActionOnOpeningEdgeBuilder WithDirectionVector(ForcePerLength x, ForcePerLength y, ForcePerLength z,
      ForcePerLength? x2 = null,
      ForcePerLength? y2 = null,
      ForcePerLength? z2 = null)
    {
      WithValue(ForcePerLength.Zero);
      WithDirection(ActionDirection.Vector);
      // Trapezoidal needs all three of x2, y2 and z2; any null end component gives Uniform, while
      // the components that were given are still stored.
      Distribution = x2.HasValue && y2.HasValue && z2.HasValue ? CurveDistribution.Trapezoidal : CurveDistribution.Uniform;
      directionX = x;
      directionY = y;
      directionZ = z;
      directionX2 = x2;
      directionY2 = y2;
      directionZ2 = z2;
      return this;
    }

    /// <summary>
    /// Eccentricities start at zero and are copied into the action unchanged.
    /// </summary>
    public StructuralCurveActionOnOpeningEdgeBuilder WithEccentricityEy(Length value)
    {
      eccentricityEy = value;
      return this;
    }

    public StructuralCurveActionOnOpeningEdgeBuilder WithEccentricityEz(Length value)
    {
      eccentricityEz = value;
      return this;
    }
  }
}
