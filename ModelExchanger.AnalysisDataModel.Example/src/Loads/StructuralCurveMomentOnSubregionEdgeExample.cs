/*
 * Builds two line moments on edges of the model's subregion "R4", both in load case "LC2", and
 * hands them to the base example as its objects. The region and the load case are read from the
 * model that was passed in, not created here. Each load gets its own edge reference, made from
 * that region and an edge index: LF4 uses edge 1 and LF5 uses edge 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
    public sealed class StructuralCurveMomentOnSubregionEdgeExample :
        BaseExample<StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>>
    {
        protected override IReadOnlyCollection<StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>>
            CreateAnalysisObjects(AnalysisModel model)
        {
            // Single throws InvalidOperationException when no region or more than one region is
            // named "R4", so the model must hold exactly one such region before this runs.
            StructuralSurfaceMemberRegion subRegion = model.OfType<StructuralSurfaceMemberRegion>()
                .Single(item => item.Name == "R4");

            // The same exactly-one rule applies to the load case "LC2".
            StructuralLoadCase analysisLoadCase = model.OfType<StructuralLoadCase>()
                .Single(x => x.Name == "LC2");

            // The array is returned as it is, because an array already implements
            // IReadOnlyCollection.
            return new StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>[]
            {
                new StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>(
                    id: Guid.NewGuid(),
                    name: "LF4",
                    forceAction: CurveForceAction.SubregionEdge,
                    value1: TorquePerLength.FromKilonewtonMetersPerMeter(5),
                    loadCase: analysisLoadCase,
                    structuralReference: new CurveStructuralReferenceOnSubregionEdge(subRegion, 1))
                {
                    // LF4 is trapezoidal from 5 kNm/m (value1) to 2 kNm/m (Value2), placed on 0 to
                    // 0.75 of the edge measured from its start. LF5 below is uniform, so its
                    // Value2 stays default, and it covers 0.5 to 0.75 measured from the edge's
                    // end.
                    Type = ActionLoadType.Standard,
                    Distribution = CurveDistribution.Trapezoidal,
                    Direction = MomentDirection.X,
                    Value2 = TorquePerLength.FromKilonewtonMetersPerMeter(2),
                    CoordinateSystem = CoordinateSystem.Local,
                    Location = Location.Length,
                    CoordinateDefinition = CoordinateDefinition.Relative,
                    Origin = Origin.FromStart,
                    Extent = ExtentOfForceOnBeam.Full,
                    StartPointRelative = 0,
                    EndPointRelative = 0.75,
                    StartPointAbsolute = default,
                    EndPointAbsolute = default,
                    ParentId = default
                },

                new StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>(
                    id: Guid.NewGuid(),
                    name: "LF5",
                    forceAction: CurveForceAction.SubregionEdge,
                    value1: TorquePerLength.FromKilonewtonMetersPerMeter(4),
                    loadCase: analysisLoadCase,
                    structuralReference: new CurveStructuralReferenceOnSubregionEdge(subRegion, 0))
                {
                    Type = ActionLoadType.Standard,
                    Distribution = CurveDistribution.Uniform,
                    Direction = MomentDirection.Y,
                    Value2 = default,
                    CoordinateSystem = CoordinateSystem.Local,
                    Location = Location.Length,
                    CoordinateDefinition = CoordinateDefinition.Relative,
                    Origin = Origin.FromEnd,
                    Extent = ExtentOfForceOnBeam.Full,
                    StartPointRelative = 0.5,
                    EndPointRelative = 0.75,
                    StartPointAbsolute = default,
                    EndPointAbsolute = default,
                    ParentId = default
                },
            };
        }
    }
}
