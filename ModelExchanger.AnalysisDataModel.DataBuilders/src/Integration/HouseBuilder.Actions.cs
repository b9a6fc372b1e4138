/*
 * Adds load actions to an analysis model, all in load case "LC2": line loads on beams and on edges
 * of surface S8, pressures on surfaces, and point moments on nodes and on beam B35. Each of the
 * three private static methods repeats one pattern. It looks up the target beam, surface, region,
 * curve edge, node and load case on the model by name, sets up a fluent builder, calls Build, and
 * passes the result to service.AddItemToModel right away. The lookups run when each action is
 * built, so the code expects all the named items to be in the model already. What happens when a
 * name is missing depends on the model's Get methods. The methods share no state, so their order
 * matters only for the order in which items reach the model.
 */
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.DataBuilders.Loads;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;
using System.Collections.Generic;
using GarveNor.DataBuilders;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Integration
{
    /// <summary>
    /// Analysis model builder. Help for creating analysis model instances in code.
    /// </summary>
    public static partial class HouseBuilder
    {
        #region Actions
        /// <summary>
        /// Builds uniform line loads of -1 kN/m on 26 beams in four groups, then five -3 kN/m line
        /// loads on edges of surface S8. Within a group, names[i] is paired with results[i] by
        /// index. Both lists must have the same length and matching order, because names.Count
        /// alone bounds each loop. If results were shorter, the indexer would throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static void CreateCurveActions(IAnalysisModelService service, AnalysisModel model)
        {
            // names holds the action names and results holds the beam names they load, matched by
            // position. For example, index 0 puts LF1 on B5 and index 4 puts LF26 on B36.
            var names = new List<string> { "LF1", "LF2", "LF3", "LF4", "LF26" };// load on beam
            var results = new List<string> { "B5", "B6", "B7", "B10", "B36" };

            #region Forces on beams
            for (int i = 0; i < names.Count; i++)
            {
                var name = names[i];
                var result = results[i];

                // In the first group the load acts along the member's local X axis. Every other
                // beam group uses the global axes. Relative position 0 to 1, measured from the
                // start with Full extent, is the same for all four groups, so only direction and
                // coordinate system vary between groups.
                var build = StructuralCurveActionOnBeamBuilder.Setup()
                    .WithName(name)
                    .WithType(ActionLoadType.Standard)
                    .WithDirection(ActionDirection.X).WithValue(ForcePerLength.FromKilonewtonsPerMeter(-1))
                    .WithMember(model.GetBeam(result))
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Local)
                    .WithLocation(Location.Length)
                    .WithPosition(CoordinateDefinition.Relative, 0, 1)
                    .WithOrigin(Origin.FromStart)
                    .WithExtent(ExtentOfForceOnBeam.Full)
                    .Build();

                // Each action is built and added inside the loop, so a failing lookup or Build
                // part-way through leaves the earlier actions in the model.
                service.AddItemToModel(model, build);
            }

            // The same list variables are reassigned for the second group, so the loop below reads
            // only these three pairs. LF10 goes on B16, LF11 on B17, LF12 on B18.
            names = new List<string> { "LF10", "LF11", "LF12" };// load on beam
            results = new List<string> { "B16", "B17", "B18" };
            for (int i = 0; i < names.Count; i++)
            {
                var name = names[i];
                var result = results[i];
                // This group differs from the first only in using global Y instead of local X.
                var build = StructuralCurveActionOnBeamBuilder.Setup()
                    .WithName(name)
                    .WithType(ActionLoadType.Standard)
                    .WithDirection(ActionDirection.Y).WithValue(ForcePerLength.FromKilonewtonsPerMeter(-1))
                    .WithMember(model.GetBeam(result))
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Global)
                    .WithLocation(Location.Length)
                    .WithPosition(CoordinateDefinition.Relative, 0, 1)
                    .WithOrigin(Origin.FromStart)
                    .WithExtent(ExtentOfForceOnBeam.Full)
                    .Build();

                service.AddItemToModel(model, build);
            }

            // The third group pairs LF13 to LF16 with B19 to B22 in order.
            names = new List<string> { "LF13", "LF14", "LF15", "LF16" };// load on beam
            results = new List<string> { "B19", "B20", "B21", "B22" };
            for (int i = 0; i < names.Count; i++)
            {
                var name = names[i];
                var result = results[i];
                // This group loads in global Z, with every other setting the same as the second
                // group.
                var build = StructuralCurveActionOnBeamBuilder.Setup()
                    .WithName(name)
                    .WithType(ActionLoadType.Standard)
                    .WithDirection(ActionDirection.Z).WithValue(ForcePerLength.FromKilonewtonsPerMeter(-1))
                    .WithMember(model.GetBeam(result))
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Global)
                    .WithLocation(Location.Length)
                    .WithPosition(CoordinateDefinition.Relative, 0, 1)
                    .WithOrigin(Origin.FromStart)
                    .WithExtent(ExtentOfForceOnBeam.Full)
                    .Build();

                service.AddItemToModel(model, build);
            }

            // The fourth group has 14 pairs and keeps listed order rather than numeric order.
            // Index 9 puts LF5 on B11, and LF9 at index 13 goes on B15. Any new entry must go into
            // both lists at the same index.
            names = new List<string> { "LF17", "LF18", "LF19", "LF20", "LF21", "LF22", "LF23", "LF24", "LF25", "LF5", "LF6", "LF7", "LF8", "LF9" };// load on beam
            results = new List<string> { "B23", "B24", "B25", "B26", "B27", "B28", "B29", "B30", "B31", "B11", "B12", "B13", "B14", "B15" };
            for (int i = 0; i < names.Count; i++)
            {

                var name = names[i];
                var result = results[i];
                // This group uses global X. The first group uses local X with otherwise identical
                // settings.
                var build = StructuralCurveActionOnBeamBuilder.Setup()
                    .WithName(name)
                    .WithType(ActionLoadType.Standard)
                    .WithDirection(ActionDirection.X).WithValue(ForcePerLength.FromKilonewtonsPerMeter(-1))
                    .WithMember(model.GetBeam(result))
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Global)
                    .WithLocation(Location.Length)
                    .WithPosition(CoordinateDefinition.Relative, 0, 1)
                    .WithOrigin(Origin.FromStart)
                    .WithExtent(ExtentOfForceOnBeam.Full)
                    .Build();

                service.AddItemToModel(model, build);
            }
            #endregion

            #region Forces on Edges
            // LFS1
            {
                // LFS1 to LFS3 pick an edge of S8 by number: LFS1 takes edge 3, LFS2 edge 1 and
                // LFS3 edge 2. The number is passed straight to WithEdge.
                var name = "LFS1";
                // All five edge loads share direction local X, magnitude -3 kN/m, surface S8 and
                // load case LC2. They differ only in edge choice, position and value form.
                var build = StructuralCurveActionOnEdgeBuilder.Setup()
                    .WithName(name)
                    .WithType(ActionLoadType.Standard)
                    .WithDirection(ActionDirection.X)
                    .WithValue(ForcePerLength.FromKilonewtonsPerMeter(-3))
                    .WithSurface(model.GetSurface("S8"))
                    .WithEdge(3)
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Local)
                    .WithLocation(Location.Length)
                    .WithPosition(CoordinateDefinition.Relative, 0, 1)
                    .WithOrigin(Origin.FromStart)
                    .Build();

                service.AddItemToModel(model, build);
            }

            // LFS2
            {

                var name = "LFS2";

                // LFS2 matches LFS1 except that it targets edge 1.
                var build = StructuralCurveActionOnEdgeBuilder.Setup()
                    .WithName(name)
                    .WithType(ActionLoadType.Standard)
                    .WithDirection(ActionDirection.X)
                    .WithValue(ForcePerLength.FromKilonewtonsPerMeter(-3))
                    .WithSurface(model.GetSurface("S8"))
                    .WithEdge(1)
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Local)
                    .WithLocation(Location.Length)
                    .WithPosition(CoordinateDefinition.Relative, 0, 1)
                    .WithOrigin(Origin.FromStart)
                    .Build();

                service.AddItemToModel(model, build);
            }

            // LFS3
            {

                var name = "LFS3";

                // LFS3 switches to CoordinateDefinition.Absolute with bounds 0 and 2.5, measured
                // from the edge start. LFS1 and LFS2 instead use relative bounds 0 and 1.
                var build = StructuralCurveActionOnEdgeBuilder.Setup()
                    .WithName(name)
                    .WithType(ActionLoadType.Standard)
                    .WithDirection(ActionDirection.X)
                    .WithValue(ForcePerLength.FromKilonewtonsPerMeter(-3))
                    .WithSurface(model.GetSurface("S8"))
                    .WithEdge(2)
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Local)
                    .WithLocation(Location.Length)
                    .WithPosition(CoordinateDefinition.Absolute, 0, 2.5)
                    .WithOrigin(Origin.FromStart)
                    .Build();

                service.AddItemToModel(model, build);
            }

            // LFS4
            {

                var name = "LFS4";

                // LFS4 passes two magnitudes to WithValue, -3 kN/m and ForcePerLength.Zero, where
                // the other edge loads pass one. It also selects the edge through the named curve
                // edge ES1 via WithCurveEdge, not by edge number.
                var build = StructuralCurveActionOnEdgeBuilder.Setup()
                    .WithName(name)
                    .WithType(ActionLoadType.Standard)
                    .WithDirection(ActionDirection.X)
                    .WithValue(ForcePerLength.FromKilonewtonsPerMeter(-3), ForcePerLength.Zero)
                    .WithSurface(model.GetSurface("S8"))
                    .WithCurveEdge(model.GetCurveEdge("ES1"))
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Local)
                    .WithLocation(Location.Length)
                    .WithPosition(CoordinateDefinition.Absolute, 0, 2.5)
                    .WithOrigin(Origin.FromStart)
                    .Build();

                service.AddItemToModel(model, build);
            }

            // LFS5
            {

                var name = "LFS5";

                // LFS5 repeats LFS4 on curve edge ES2, so both named curve edges of S8 carry the
                // same two-value load over absolute 0 to 2.5.
                var build = StructuralCurveActionOnEdgeBuilder.Setup()
                    .WithName(name)
                    .WithType(ActionLoadType.Standard)
                    .WithDirection(ActionDirection.X)
                    .WithValue(ForcePerLength.FromKilonewtonsPerMeter(-3), ForcePerLength.Zero)
                    .WithSurface(model.GetSurface("S8"))
                    .WithCurveEdge(model.GetCurveEdge("ES2"))
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Local)
                    .WithLocation(Location.Length)
                    .WithPosition(CoordinateDefinition.Absolute, 0, 2.5)
                    .WithOrigin(Origin.FromStart)
                    .Build();

                service.AddItemToModel(model, build);
            }
            #endregion
        }
        /// <summary>
        /// Adds five surface pressures in local coordinates, each scoped to its own braced block so
        /// name and build can be reused. They are SF1 at -2.5 kN/m² in X on S8, SF2 at -2.0 in Y on
        /// S5, SF3 at -3.0 in Z on S6, SF4 at -3.0 in X on region R4 of S6, and SF5 at -5.0 in X on
        /// S1v.
        /// </summary>
        private static void CreateSurfaceActions(IAnalysisModelService service, AnalysisModel model)
        {
            #region Pressures

            // SF1
            {
                var name = "SF1";
                // Surface actions set no position, origin or extent, unlike the curve actions. The
                // load is tied to the whole surface unless a region is given.
                var build = StructuralSurfaceActionBuilder.Setup()
                    .WithName(name)
                    .WithDirection(ActionDirection.X)
                    .WithType(ActionLoadType.Standard)
                    .WithValue(Pressure.FromKilonewtonsPerSquareMeter(-2.5))
                    .WithSurface(model.GetSurface("S8"))
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Local)
                    .WithLocation(Location.Length)
                    .Build();

                service.AddItemToModel(model, build);
            }

            // SF2
            {
                var name = "SF2";
                var build = StructuralSurfaceActionBuilder.Setup()
                    .WithName(name)
                    .WithDirection(ActionDirection.Y)
                    .WithType(ActionLoadType.Standard)
                    .WithValue(Pressure.FromKilonewtonsPerSquareMeter(-2.0))
                    .WithSurface(model.GetSurface("S5"))
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Local)
                    .WithLocation(Location.Length)
                    .Build();

                service.AddItemToModel(model, build);
            }
            // SF3
            {
                // SF3 and SF4 both target S6, so that surface ends up with two pressures in
                // different directions.
                var name = "SF3";
                var build = StructuralSurfaceActionBuilder.Setup()
                    .WithName(name)
                    .WithDirection(ActionDirection.Z)
                    .WithType(ActionLoadType.Standard)
                    .WithValue(Pressure.FromKilonewtonsPerSquareMeter(-3.0))
                    .WithSurface(model.GetSurface("S6"))
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Local)
                    .WithLocation(Location.Length)
                    .Build();

                service.AddItemToModel(model, build);
            }

            // SF4 
            {

                var name = "SF4";

                // SF4 is the only pressure that also calls WithRegion. The surface and the region
                // R4 are both looked up on the model and passed together.
                var build = StructuralSurfaceActionBuilder.Setup()
                    .WithName(name)
                    .WithDirection(ActionDirection.X)
                    .WithType(ActionLoadType.Standard)
                    .WithValue(Pressure.FromKilonewtonsPerSquareMeter(-3.0))
                    .WithSurface(model.GetSurface("S6"))
                    .WithRegion(model.GetSurfaceRegion("R4"))
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Local)
                    .WithLocation(Location.Length)
                    .Build();

                service.AddItemToModel(model, build);
            }

            // SF5
            {

                var name = "SF5";

                // S1v is looked up by that exact name, so the model must hold a surface under that
                // string.
                var build = StructuralSurfaceActionBuilder.Setup()
                    .WithName(name)
                    .WithDirection(ActionDirection.X)
                    .WithType(ActionLoadType.Standard)
                    .WithValue(Pressure.FromKilonewtonsPerSquareMeter(-5.0))
                    .WithSurface(model.GetSurface("S1v"))
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Local)
                    .WithLocation(Location.Length)
                    .Build();

                // This is the last pressure added, after SF1 to SF4 in order.
                service.AddItemToModel(model, build);
            }


            #endregion
        }
        /// <summary>
        /// Adds four moments of -5 kNm in LC2. M1 and M2 are applied at nodes N16 and N15 about
        /// global Y. M3 and M4 are applied on beam B35 about local X, at relative position 0.3 from
        /// the start.
        /// </summary>
        private static void CreatePointMoments(IAnalysisModelService service, AnalysisModel model)
        {
            // M1
            {
                var name = "M1";

                // M1 and M2 use StructuralPointMomentOnEdgeBuilder but receive a node through
                // WithNode, and they set no position or extent.
                var build = StructuralPointMomentOnEdgeBuilder.Setup()
                    .WithName(name)
                    .WithType(ActionLoadType.Standard)
                    .WithDirection(MomentDirection.Y)
                    .WithNode(model.GetNode("N16"))
                    .WithValue(Torque.FromKilonewtonMeters(-5))
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Global)
                    .Build();

                service.AddItemToModel(model, build);
            }

            // M2
            {

                var name = "M2";



                // M2 differs from M1 only in its node, N15 instead of N16.
                var build = StructuralPointMomentOnEdgeBuilder.Setup()
                    .WithName(name)
                    .WithType(ActionLoadType.Standard)
                    .WithDirection(MomentDirection.Y)
                    .WithNode(model.GetNode("N15"))
                    .WithValue(Torque.FromKilonewtonMeters(-5))
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Global)
                    .Build();

                service.AddItemToModel(model, build);
            }

            // M3
            {

                var name = "M3";

                // M3 uses the beam variant of the builder. Its WithPosition takes the origin as an
                // argument, unlike the curve loads, which call WithOrigin separately.
                var build = StructuralPointMomentOnBeamBuilder.Setup()
                    .WithName(name)
                    .WithType(ActionLoadType.Standard)
                    .WithDirection(MomentDirection.X)
                    .WithMember(model.GetBeam("B35"))
                    .WithValue(Torque.FromKilonewtonMeters(-5))
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Local)
                    .WithPosition(CoordinateDefinition.Relative, Origin.FromStart, 0.3)
                    .WithExtent(ExtentOfForceOnBeam.Full)
                    .Build();

                service.AddItemToModel(model, build);
            }

            // M4 
            {
                var name = "M4";

                // M4 copies every M3 setting on the same beam B35 and adds only WithRepeat(3,
                // 0.1). Both actions therefore start from relative 0.3 on B35, and removing one
                // does not affect the other.
                var build = StructuralPointMomentOnBeamBuilder.Setup()
                    .WithName(name)
                    .WithType(ActionLoadType.Standard)
                    .WithDirection(MomentDirection.X)
                    .WithMember(model.GetBeam("B35"))
                    .WithValue(Torque.FromKilonewtonMeters(-5))
                    .WithLoadCase(model.GetLoadCase("LC2"))
                    .WithCoordinateSystem(CoordinateSystem.Local)
                    .WithPosition(CoordinateDefinition.Relative, Origin.FromStart, 0.3)
                    .WithExtent(ExtentOfForceOnBeam.Full)
                    .WithRepeat(3, 0.1)
                    .Build();

                // This is the final item added by this file. The caller sees no return value and
                // can only observe the result through the model.
                service.AddItemToModel(model, build);
            }

        }
        #endregion
    }
}
