/*
 * Builds a StructuralCurveAction that loads a rib, referenced through
 * CurveStructuralReferenceOnRib. WithMember, WithDirectionVector and the eccentricity methods
 * store values on the builder and return it for chaining. CreateObject reads them together with
 * Id, Name and LoadCase from the base builder and always passes a first value of 2 kN/m.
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
  public sealed class StructuralCurveActionOnRibBuilder :
    StructuralCurveActionBaseBuilder<StructuralCurveAction<CurveStructuralReferenceOnRib>,
    ActionDirection, ForcePerLength, StructuralCurveActionOnRibBuilder>
  {
    /// <summary>
    /// Rib that carries the load; a member from StructuralCurveMemberRibBuilder.Create() until
    /// WithMember replaces it.
    /// </summary>
    private StructuralCurveMemberRib _referenceMember = StructuralCurveMemberRibBuilder.Create();
    private Length eccentricityEy = Length.Zero;
    private Length eccentricityEz = Length.Zero;

    /// <summary>
    /// The vector components stay null until WithDirectionVector runs, and CreateObject copies them
    /// as they are, so a default build carries no direction vector.
    /// </summary>
    private ForcePerLength? directionX;

    private ForcePerLength? directionY;

    private ForcePerLength? directionZ;

    private ForcePerLength? directionX2;

    private ForcePerLength? directionY2;

    private ForcePerLength? directionZ2;

    public StructuralCurveActionOnRibBuilder WithMember(StructuralCurveMemberRib member)
    {
      _referenceMember = member;
      return this;
    }

    protected override StructuralCurveAction<CurveStructuralReferenceOnRib> CreateObject()
    {
      return new StructuralCurveAction<CurveStructuralReferenceOnRib>(Id,
        Name,
        CurveForceAction.Rib,
        ForcePerLength.FromKilonewtonsPerMeter(2),
        LoadCase,
        new CurveStructuralReferenceOnRib(_referenceMember))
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

    public StructuralCurveActionOnRibBuilder WithDirectionVector(ForcePerLength x, ForcePerLength y, ForcePerLength z,
      ForcePerLength? x2 = null,
      ForcePerLength? y2 = null,
      ForcePerLength? z2 = null)
    {
      // A zero value and the Vector direction go to the base builder, so the load is expressed
      // through the components stored below.
      WithValue(ForcePerLength.Zero);
      WithDirection(ActionDirection.Vector);
      // Trapezoidal needs all of x2, y2 and z2; any null end component gives Uniform.
      Distribution = x2.HasValue && y2.HasValue && z2.HasValue ? CurveDistribution.Trapezoidal : CurveDistribution.Uniform;
      directionX = x;
      directionY = y;
      directionZ = z;
      directionX2 = x2;
      directionY2 = y2;
      directionZ2 = z2;
      return this;
    }

    public StructuralCurveActionOnRibBuilder WithEccentricityEy(Length value)
    {
      eccentricityEy = value;
      return this;
    }

    public StructuralCurveActionOnRibBuilder WithEccentricityEz(Length value)
    {
      eccentricityEz = value;
      return this;
    }
  }
}
