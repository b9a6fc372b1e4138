/*
 * Creates two point moments, M3 and M4, of -5 kNm about the local X direction, placed on beam B35
 * in load case LC2. The load case and the beam are found with Single, which throws if either name
 * is missing or occurs more than once in the model. Both moments share the beam and all reference
 * settings, except that M4 adds Repeat and RelativeDeltaX to its beam reference.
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
    public sealed class StructuralPointMomentOnBeamExample : BaseExample<StructuralPointMoment<PointStructuralReferenceOnBeam>>
    {
        protected override IReadOnlyCollection<StructuralPointMoment<PointStructuralReferenceOnBeam>> CreateAnalysisObjects(AnalysisModel model)
        {
            var structuralLoadCase =
                model.OfType<StructuralLoadCase>()
                     .Single(x => x.Name == "LC2");

            var structuralCurveMember =
                model.OfType<StructuralCurveMember>()
                     .Single(x => x.Name == "B35");

            // The position on the beam is given as a relative value of 0.3 counted from the start
            // origin, because CoordinateDefinition is Relative and Origin is FromStart.
            return new[]
                   {
                       new StructuralPointMoment<PointStructuralReferenceOnBeam>(
                           Guid.NewGuid(),
                           "M3",
                           PointForceAction.OnBeam,
                           Torque.FromKilonewtonMeters(-5),
                           structuralLoadCase,
                           new PointStructuralReferenceOnBeam(structuralCurveMember)
                           {
                               Origin = Origin.FromStart,
                               CoordinateDefinition = CoordinateDefinition.Relative,
                               Extent = ExtentOfForceOnBeam.Full,
                               RelativePositionX = 0.3
                           }
                       )
                       {
                           // Local is set together with direction X, so the moment is expressed in
                           // the beam's local system rather than the Global default used by the
                           // node-force helper.
                           Direction = MomentDirection.X,
                           CoordinateSystem = CoordinateSystem.Local
                       },

                       new StructuralPointMoment<PointStructuralReferenceOnBeam>(
                           Guid.NewGuid(),
                           "M4",
                           PointForceAction.OnBeam,
                           Torque.FromKilonewtonMeters(-5),
                           structuralLoadCase,
                           new PointStructuralReferenceOnBeam(structuralCurveMember)
                           {
                               CoordinateDefinition = CoordinateDefinition.Relative,
                               Origin = Origin.FromStart,
                               RelativePositionX = 0.3,
                               Extent = ExtentOfForceOnBeam.Full,
                               Repeat = 3,
                               RelativeDeltaX = 0.1
                           }
                       )
                       {
                           // Same as M3 apart from the reference, which also carries Repeat = 3
                           // and RelativeDeltaX = 0.1 on top of the 0.3 starting position.
                           Direction = MomentDirection.X,
                           CoordinateSystem = CoordinateSystem.Local
                       }
                   };
        }
    }
}
