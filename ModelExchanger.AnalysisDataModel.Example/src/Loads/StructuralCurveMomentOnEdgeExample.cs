/*
 * Builds one example line moment that acts on an edge of a surface member, for the BaseExample
 * base class. It looks up load case LC2 and surface member S10 by name in the given model, so both
 * must already exist there. It then returns the single moment in an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
    /// <summary>
    ///     Class for <see cref="StructuralCurveMoment{TCurveReference}" /> tests.
    /// </summary>
    public sealed class StructuralCurveMomentOnEdgeExample :
        BaseExample<StructuralCurveMoment<CurveStructuralReferenceOnEdge>>
    {
        /// <summary>
        ///     Creates StructuralCurveMomentOnEdges.
        /// </summary>
        protected override IReadOnlyCollection<StructuralCurveMoment<CurveStructuralReferenceOnEdge>>
            CreateAnalysisObjects(AnalysisModel model)
        {
            // Single throws unless exactly one load case is named LC2, so a missing or duplicated
            // name fails here instead of giving null; the same lookup is repeated in the other
            // moment examples here.
            StructuralLoadCase loadCase = model.OfType<StructuralLoadCase>().Single(x => x.Name == "LC2");
            StructuralSurfaceMember structuralSurfaceMember = model.OfType<StructuralSurfaceMember>()
                .Single(x => x.Name == "S10");

            // The moment value is passed as -2 kN·m/m, sign included, and Guid.NewGuid gives a
            // fresh identifier on every call, so repeated runs never yield the same ids.
            var returnValue = new StructuralCurveMoment<CurveStructuralReferenceOnEdge>[]
            {
                new StructuralCurveMoment<CurveStructuralReferenceOnEdge>(
                    Guid.NewGuid(),
                    "LF3",
                    CurveForceAction.Edge,
                    UnitsNet.TorquePerLength.FromKilonewtonMetersPerMeter(-2),
                    loadCase,
                    new CurveStructuralReferenceOnEdge(structuralSurfaceMember, 1))
                {
                    // Only direction and coordinate system are set beyond the constructor
                    // arguments; every other property keeps the value the constructor leaves it
                    // with.
                    Direction = MomentDirection.Z,
                    CoordinateSystem = CoordinateSystem.Global
                }
            };

            return returnValue;
        }
    }
}
