/*
 * Places two point moments, M1 and M2, of -5 kNm in the Y direction on nodes N16 and N15, both in
 * load case LC2. Each target is fetched with Single, so a missing or duplicated name in the model
 * throws before any moment is created.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
    public sealed class StructuralPointMomentOnNodeExample : BaseExample<StructuralPointMoment<PointStructuralReferenceOnPoint>>
    {
        protected override IReadOnlyCollection<StructuralPointMoment<PointStructuralReferenceOnPoint>> CreateAnalysisObjects(AnalysisModel model)
        {
            var structuralLoadCase =
                model.OfType<StructuralLoadCase>()
                     .Single(x => x.Name == "LC2");

            // Each node is found by its own scan of the node collection, and each name must match
            // exactly one node.
            var structuralPointConnection16 =
                model.OfType<StructuralPointConnection>()
                     .Single(x => x.Name == "N16");
            var structuralPointConnection15 =
                model.OfType<StructuralPointConnection>()
                     .Single(x => x.Name == "N15");

            // Both moments refer to the same load case object, so they belong to LC2 together.
            return new[]
                       {
                           new StructuralPointMoment<PointStructuralReferenceOnPoint>(
                               Guid.NewGuid(),
                               "M1",
                               PointForceAction.OnNode,
                               Torque.FromKilonewtonMeters(-5),
                               structuralLoadCase,
                               new PointStructuralReferenceOnPoint(structuralPointConnection16))
                               {
                                   // Only Direction is set. CoordinateSystem keeps whatever the
                                   // StructuralPointMoment constructor assigns, unlike the on-beam
                                   // moments, which set Local explicitly.
                                   Direction = MomentDirection.Y
                               },

                           new StructuralPointMoment<PointStructuralReferenceOnPoint>(
                               Guid.NewGuid(),
                               "M2",
                               PointForceAction.OnNode,
                               Torque.FromKilonewtonMeters(-5),
                               structuralLoadCase,
                               new PointStructuralReferenceOnPoint(structuralPointConnection15))
                               {
                                   Direction = MomentDirection.Y
                               }
                       };
        }
    }
}
