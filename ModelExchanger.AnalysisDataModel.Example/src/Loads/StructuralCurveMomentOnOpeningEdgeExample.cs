/*
 * Builds two example line moments, LF6 and LF7, on edges of one surface opening, both in load case
 * LC2. The opening and the load case are found by name in the model, and each moment refers to the
 * opening with a different second argument. The two entries show two ways to give a position along
 * the edge: absolute lengths with a trapezoidal distribution, and relative fractions with a
 * uniform one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
    /// <summary>
    ///     Class for <see cref="StructuralCurveMoment{TCurveReference}" /> tests.
    /// </summary>
    public sealed class StructuralCurveMomentOnOpeningEdgeExample :
        BaseExample<StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>>
    {
        /// <summary>
        ///     Creates StructuralCurveMomentOnOpeningEdges.
        /// </summary>
        protected override IReadOnlyCollection<StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>>
            CreateAnalysisObjects(AnalysisModel model)
        {
            // Single requires exactly one opening named O6; a missing or duplicated name throws
            // InvalidOperationException instead of returning null.
            StructuralSurfaceMemberOpening structuralSurfaceMemberOpening = model
                .OfType<StructuralSurfaceMemberOpening>()
                .Single(item => item.Name == "O6");

            // Because the opening is looked up first, the opening lookup throws first when both
            // names are missing from the model.
            StructuralLoadCase loadCase = model.OfType<StructuralLoadCase>().Single(x => x.Name == "LC2");

            // An array already satisfies IReadOnlyCollection, so it is returned as it is, with the
            // moments in declaration order, LF6 then LF7.
            var returnValue = new StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>[]
            {
                new StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>(
                    Guid.NewGuid(),
                    "LF6",
                    CurveForceAction.OpeningEdge,
                    TorquePerLength.FromKilonewtonMetersPerMeter(6),
                    loadCase,
                    new CurveStructuralReferenceOnOpeningEdge(structuralSurfaceMemberOpening, 3))
                {
                    // LF6 uses absolute coordinates, so only the absolute points are filled, from
                    // 0.5 m to 0.75 m measured from the start, a 0.25 m span, and the relative
                    // points stay null; its trapezoidal distribution comes with Value2 of 3 kN·m/m
                    // next to the first value of 6 kN·m/m. LF7 mirrors this with relative points 0
                    // to 1, null absolute points, a uniform distribution with Value2 null, and
                    // direction Y instead of X.
                    Type = ActionLoadType.Standard,
                    Distribution = CurveDistribution.Trapezoidal,
                    Direction = MomentDirection.X,
                    CoordinateSystem = CoordinateSystem.Global,
                    Location = Location.Length,
                    CoordinateDefinition = CoordinateDefinition.Absolute,
                    Origin = Origin.FromStart,
                    Extent = ExtentOfForceOnBeam.Full,
                    StartPointAbsolute = Length.FromMeters(0.5),
                    EndPointAbsolute = Length.FromMeters(0.75),
                    StartPointRelative = null,
                    EndPointRelative = null,
                    Value2 = TorquePerLength.FromKilonewtonMetersPerMeter(3),
                    ParentId = null
                },
                new StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>(
                    Guid.NewGuid(),
                    "LF7",
                    CurveForceAction.OpeningEdge,
                    TorquePerLength.FromKilonewtonMetersPerMeter(5),
                    loadCase,
                    new CurveStructuralReferenceOnOpeningEdge(structuralSurfaceMemberOpening, 0))
                {
                    Type = ActionLoadType.Standard,
                    Distribution = CurveDistribution.Uniform,
                    Direction = MomentDirection.Y,
                    Value2 = null,
                    LoadCase = loadCase,
                    CoordinateSystem = CoordinateSystem.Global,
                    Location = Location.Length,
                    CoordinateDefinition = CoordinateDefinition.Relative,
                    Origin = Origin.FromStart,
                    Extent = ExtentOfForceOnBeam.Full,
                    StartPointRelative = 0,
                    EndPointRelative = 1,
                    StartPointAbsolute = null,
                    EndPointAbsolute = null,
                    ParentId = null
                }
            };

            return returnValue;
        }
    }
}
