/*
 * Builds a StructuralCurveAction whose load acts on one edge of a surface member. The With methods
 * store a value on the builder and return the same instance so calls can be chained, and
 * CreateObject turns the stored state into the action. The edge is given either as an index or as
 * a StructuralCurveEdge object, and whichever of WithEdge and WithCurveEdge runs last decides
 * which CurveStructuralReferenceOnEdge constructor is used. WithDirectionVector switches the
 * action to vector direction and records up to six components, which CreateObject copies onto the
 * result together with both eccentricities.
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
  public sealed class StructuralCurveActionOnEdgeBuilder : StructuralCurveActionBaseBuilder<StructuralCurveAction<CurveStructuralReferenceOnEdge>,
    ActionDirection, ForcePerLength, StructuralCurveActionOnEdgeBuilder>
  {
    /// <summary>
    /// Surface whose edge carries the load; a member from StructuralSurfaceMemberBuilder.Create()
    /// is used until WithSurface replaces it.
    /// </summary>
    private StructuralSurfaceMember referenceSurface = StructuralSurfaceMemberBuilder.Create();
    private StructuralCurveEdge _curveEdge;
    /// <summary>
    /// Edge index, read only while _curveEdge is null; starts at 1.
    /// </summary>
    private int edge = 1;
    private Length eccentricityEy = Length.Zero;
    private Length eccentricityEz = Length.Zero;

    private ForcePerLength? directionX;

    private ForcePerLength? directionY;

    private ForcePerLength? directionZ;

    private ForcePerLength? directionX2;

    private ForcePerLength? directionY2;

    private ForcePerLength? directionZ2;

    public StructuralCurveActionOnEdgeBuilder WithSurface(StructuralSurfaceMember surface)
    {
      referenceSurface = surface;
      return this;
    }
    public StructuralCurveActionOnEdgeBuilder WithEdge(int edgeIndex)
    {
      edge = edgeIndex;
      // Clearing the edge object makes CreateObject take the index branch, so a later WithEdge
      // overrides an earlier WithCurveEdge.
      _curveEdge = null;
      return this;
    }
    public StructuralCurveActionOnEdgeBuilder WithCurveEdge(StructuralCurveEdge data)
    {
      _curveEdge = data;
      // The index is ignored while _curveEdge is non-null, and -1 replaces any index set before.
      edge = -1;
      return this;
    }

    protected override StructuralCurveAction<CurveStructuralReferenceOnEdge> CreateObject()
    {
      // A null edge object selects the index-based reference: WithCurveEdge(e) followed by
      // WithEdge(3) builds CurveStructuralReferenceOnEdge(surface, 3).
      if (_curveEdge == null)
      {
        return new StructuralCurveAction<CurveStructuralReferenceOnEdge>(Id,
          Name,
          CurveForceAction.Edge,
          ForcePerLength.Zero,
          LoadCase,
          new CurveStructuralReferenceOnEdge(referenceSurface, edge))
        {
          DirectionVectorX = directionX,
          DirectionVectorY = directionY,
          DirectionVectorZ = directionZ,
          DirectionVectorX2 = directionX2,
          DirectionVectorY2 = directionY2,
          DirectionVectorZ2 = directionZ2,
          EccentricityEy = eccentricityEy,
          EccentricityEz = eccentricityEz
        };
      }
      return new StructuralCurveAction<CurveStructuralReferenceOnEdge>(Id,
        Name,
        CurveForceAction.Edge,
        ForcePerLength.Zero,
        LoadCase,
        new CurveStructuralReferenceOnEdge(referenceSurface, _curveEdge))
      {
        DirectionVectorX = directionX,
        DirectionVectorY = directionY,
        DirectionVectorZ = directionZ,
        DirectionVectorX2 = directionX2,
        DirectionVectorY2 = directionY2,
        DirectionVectorZ2 = directionZ2,
        EccentricityEy = eccentricityEy,
        EccentricityEz = eccentricityEz
      };
    }

    public StructuralCurveActionOnEdgeBuilder WithDirectionVector(ForcePerLength x, ForcePerLength y, ForcePerLength z,
      ForcePerLength? x2 = null,
      ForcePerLength? y2 = null,
      ForcePerLength? z2 = null)
    {
      WithValue(ForcePerLength.Zero);
      WithDirection(ActionDirection.Vector);
      // Trapezoidal only when all three end components are given; with x2 and y2 set but z2 null
      // the result is Uniform, though x2 and y2 are still stored below.
      Distribution = x2.HasValue && y2.HasValue && z2.HasValue ? CurveDistribution.Trapezoidal : CurveDistribution.Uniform;
      directionX = x;
      directionY = y;
      directionZ = z;
      directionX2 = x2;
      directionY2 = y2;
      directionZ2 = z2;
      return this;
    }

    public StructuralCurveActionOnEdgeBuilder WithEccentricityEy(Length value)
    {
      eccentricityEy = value;
      return this;
    }

    public StructuralCurveActionOnEdgeBuilder WithEccentricityEz(Length value)
    {
      eccentricityEz = value;
      return this;
    }
  }
}
