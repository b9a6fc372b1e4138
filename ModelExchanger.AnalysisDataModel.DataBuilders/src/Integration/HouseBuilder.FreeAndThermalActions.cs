/*
 * Fills an analysis model with sample loads: free curve, point and surface actions, curve moments
 * on a beam, a rib and a surface edge, and surface thermal loads. Each method builds load objects
 * with fluent builders and hands each finished object to service.AddItemToModel for the given
 * model. The builders look up load cases, beams, ribs, surfaces and regions by name from the same
 * model. Those items therefore need to be added before these methods run. The methods share no
 * state and do not depend on one another, so their order among themselves does not matter.
 */
using GarveNor.DataBuilders;
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.DataBuilders.Loads;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Integration
{
    public static partial class HouseBuilder
    {
        /// <summary>
        /// Adds one free line load in LC2 along two straight segments that share the node (5, 12,
        /// 0). The load runs as an open path from the origin to (5, 12, 0) and then back to (4, 1,
        /// 0), all in the plane z = 0. The value is -2 kN/m in the Z direction.
        /// </summary>
        private static void CreateCurveActionsFree(IAnalysisModelService service, AnalysisModel model)
        {
            service
                .AddItemToModel(
                    model,
                    StructuralCurveActionFreeBuilder
                        .Setup()
                        .WithCurves(
                            CurveBuilder<Coordinate>
                                .Setup().WithNodes(
                                    CurveGeometricalShape.Line,
                                        CoordinateBuilder.Setup().WithXYZ(Length.Zero, Length.Zero, Length.Zero).Build(),
                                        CoordinateBuilder.Setup().WithXYZ(Length.FromMeters(5), Length.FromMeters(12), Length.Zero).Build())
                                .Build(),
                            CurveBuilder<Coordinate>
                                .Setup().WithNodes(
                                    CurveGeometricalShape.Line,
                                        CoordinateBuilder.Setup().WithXYZ(Length.FromMeters(5), Length.FromMeters(12), Length.Zero).Build(),
                                        CoordinateBuilder.Setup().WithXYZ(Length.FromMeters(4), Length.FromMeters(1), Length.Zero).Build())
                                .Build())
                        .WithName("LF1")
                        .WithLoadCase(model.GetLoadCase("LC2"))
                        .WithDirection(ActionDirection.Z)
                        .WithValue(UnitsNet.ForcePerLength.FromKilonewtonsPerMeter(-2))
                        .Build());
        }

        /// <summary>
        /// Adds a single free point force of -1 kN at (2, 17, 0) in LC2, with PlusZ validity.
        /// Unlike the other methods, the coordinates are passed as plain doubles rather than Length
        /// values.
        /// </summary>
        private static void CreatePointActionsFree(IAnalysisModelService service, AnalysisModel model)
        {
            service
                .AddItemToModel(
                    model,
                    StructuralPointActionFreeBuilder
                        .Setup()
                        .WithLoadCase(model.GetLoadCase("LC2"))
                        .WithName("FF1")
                        .WithCoordinates(2d, 17d, 0d)
                        .WithValue(Force.FromKilonewtons(-1))
                        .WithValidity(Validity.PlusZ)
                        .Build()
                );
        }

        /// <summary>
        /// Adds a free surface load of -1 kN/m² in LC2. Its outline is four straight curves, and
        /// each curve ends where the next one starts. The last curve returns to (2, 17, 5), so the
        /// loop closes. The outline is sloped: z is 5 along x = 2 and 0 along x = 8. Validity is
        /// FromTo between -3.4 m and 2.1 m.
        /// </summary>
        private static void CreateSurfaceActionsFree(IAnalysisModelService service, AnalysisModel model)
        {
            service
                .AddItemToModel(
                    model,
                    StructuralSurfaceActionFreeBuilder
                        .Setup()
                        .WithLoadCase(model.GetLoadCase("LC2"))
                        .WithName("SFF1")
                        .WithCurves(
                            CurveBuilder<Coordinate>
                                .Setup().WithNodesOfLine(
                                    CoordinateBuilder.Setup().WithXYZ(2, 17, 5).Build(),
                                    CoordinateBuilder.Setup().WithXYZ(2, 14, 5).Build())
                                .Build(),
                            CurveBuilder<Coordinate>
                                .Setup().WithNodesOfLine(
                                    CoordinateBuilder.Setup().WithXYZ(2, 14, 5).Build(),
                                    CoordinateBuilder.Setup().WithXYZ(8, 14, 0).Build())
                                .Build(),
                            CurveBuilder<Coordinate>
                                .Setup().WithNodesOfLine(
                                    CoordinateBuilder.Setup().WithXYZ(8, 14, 0).Build(),
                                    CoordinateBuilder.Setup().WithXYZ(8, 17, 0).Build())
                                .Build(),
                            CurveBuilder<Coordinate>
                                .Setup().WithNodesOfLine(
                                    CoordinateBuilder.Setup().WithXYZ(8, 17, 0).Build(),
                                    CoordinateBuilder.Setup().WithXYZ(2, 17, 5).Build())
                                .Build())
                        .WithDirection(ActionDirection.Z)
                        .WithValidity(Validity.FromTo, Length.FromMeters(-3.4d), Length.FromMeters(2.1d))
                        .WithLocalZDirection(LocalZDirection.Up)
                        .WithLocation(Location.Length)
                        .WithValue(Pressure.FromKilonewtonsPerSquareMeter(-1))
                        .Build()
                    );
        }

        /// <summary>
        /// Adds three curve moments in LC1, one on each kind of host: a beam, a rib and a surface
        /// edge. Only the host, the load case and the name are set, so every other property keeps
        /// whatever the builders use when nothing is given.
        /// </summary>
        private static void CreateCurveMoments(IAnalysisModelService service, AnalysisModel model)
        {
            service
                .AddItemToModel(
                    model,
                    StructuralCurveMomentOnBeamBuilder
                        .Setup()
                        .WithMember(model.GetBeam("B37"))
                        .WithLoadCase(model.GetLoadCase("LC1"))
                        .WithName("LF1")
                        .Build());

            // The rib is looked up by the same name, B37, that the beam lookup above uses.
            service
                .AddItemToModel(
                    model,
                    StructuralCurveMomentOnRibBuilder
                        .Setup()
                        .WithRib(model.GetRib("B37"))
                        .WithLoadCase(model.GetLoadCase("LC1"))
                        .WithName("LF2")
                        .Build()
                    );

            service
                .AddItemToModel(
                    model,
                    StructuralCurveMomentOnEdgeBuilder
                        .Setup()
                        .WithSurface(model.GetSurface("S10"))
                        .WithLoadCase(model.GetLoadCase("LC1"))
                        .WithName("LF3")
                        .Build()
                    );
        }

        /// <summary>
        /// Adds two thermal loads in LC2. The first targets a whole surface, and the second targets
        /// a surface region.
        /// </summary>
        private static void CreateSurfaceActionThermalLoads(IAnalysisModelService service, AnalysisModel model)
        {
            // No WithValue call is made here, so LT1 keeps the builder's default temperatures.
            service
                .AddItemToModel(
                    model,
                    StructuralSurfaceActionThermalBuilder
                        .Setup()
                        .WithName("LT1")
                        .WithSurface(model.GetSurface("S1"))
                        .WithLoadCase(model.GetLoadCase("LC2"))
                        .Build());

            // LT2 is given two temperatures, zero and 100 °C, in that order.
            service
                .AddItemToModel(
                    model,
                    StructuralSurfaceActionThermalBuilder
                        .Setup()
                        .WithName("LT2")
                        .WithRegion(model.GetSurfaceRegion("R1"))
                        .WithLoadCase(model.GetLoadCase("LC2"))
                        .WithValue(Temperature.Zero, Temperature.FromDegreesCelsius(100d))
                        .Build());
        }
    }
}
