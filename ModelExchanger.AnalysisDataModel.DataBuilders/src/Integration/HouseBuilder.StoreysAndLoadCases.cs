/*
 * Builds the storeys, a varying-section member, load groups, load cases, a load combination and
 * point actions of a sample house model, and adds each one to the given model through
 * service.AddItemToModel. Every item comes from a BuilderBase<T, TBuilder>.Setup() chain of With
 * calls that ends in Build(). Later items look up earlier ones by name (GetCrossSection,
 * GetLoadGroup, GetLoadCase, GetNode, GetBeam), so the shared model works as the name registry and
 * the methods depend on call order. Load groups must come before load cases, and load cases before
 * the combination and point actions; the cross-sections, nodes and beams referenced here must
 * already be in the model.
 */
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;
using UnitsNet;
using ModelExchanger.AnalysisDataModel.DataBuilders.Loads;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Integration
{
    /// <summary>
    /// HouseBuilder is class to create house model.
    /// Do not use this class in production software!
    /// </summary>
    public static partial class HouseBuilder
    {
        /// <summary>
        /// CreateStructuralStoreyElements
        /// </summary>
        /// <param name="service"></param>
        /// <param name="model"></param>
        private static void CreateStructuralStoreyElements(IAnalysisModelService service, AnalysisModel model)
        {
            // The ground storey uses Length.Zero, a UnitsNet quantity, so its height carries a
            // unit, and for zero the unit makes no difference.
            service.AddItemToModel(model, BuilderBase<StructuralStorey, StructuralStoreyBuilder>
                 .Setup()
                 .WithHeight(Length.Zero)
                 .WithName("Ground floor")
                 .Build());

            // This storey's height is a plain double, not a Length, so the builder overload that
            // takes a double picks the unit. If this is changed to a Length value, the number must
            // be given in that same unit, or the storey height will change.
            service.AddItemToModel(model, BuilderBase<StructuralStorey, StructuralStoreyBuilder>
                 .Setup()
                 .WithHeight(3.6)
                 .WithName("First floor")
                 .Build());
        }

        /// <summary>
        /// CreateStructuralCurveMemberVarying
        /// </summary>
        /// <param name="service"></param>
        /// <param name="model"></param>
        private static void CreateStructuralCurveMemberVarying(IAnalysisModelService service, AnalysisModel model)
        {
            // The member has three segments with spans 0.25, 0.5 and 0.25, which add up to 1.0 and
            // are symmetric about the middle. Both end segments use the single cross-section CS1.
            // The middle segment uses WithCrossSections with CS1 and CS9, so it alone has two
            // sections. CS1 and CS9 are fetched by name, so they must already be in the model when
            // this runs.
            service.AddItemToModel(model,
                       BuilderBase<StructuralCurveMemberVarying, StructuralCurveMemberVaryingBuilder>
                        .Setup()
                        .WithName("AD1")
                        .WithSegments(new[]
                           {
                                BuilderBase<ArbitraryDefinitionSegment, ArbitraryDefinitionSegmentBuilder>
                                .Setup()
                                .WithCrossSection(model.GetCrossSection("CS1"))
                                .WithSpan(0.25)
                                .WithAlignment(CurveAlignment.Centre).Build(),
                                BuilderBase<ArbitraryDefinitionSegment, ArbitraryDefinitionSegmentBuilder>
                                .Setup()
                                .WithCrossSections(model.GetCrossSection("CS1"),model.GetCrossSection("CS9"))
                                .WithSpan(0.5)
                                .WithAlignment(CurveAlignment.Centre).Build(),
                                BuilderBase<ArbitraryDefinitionSegment, ArbitraryDefinitionSegmentBuilder>
                                .Setup()
                                .WithCrossSection(model.GetCrossSection("CS1"))
                                .WithSpan(0.25)
                                .WithAlignment(CurveAlignment.Centre).Build()
                           })
                        .Build());

        }

        /// <summary>
        /// CreateLoadGroups
        /// </summary>
        /// <param name="service"></param>
        /// <param name="model"></param>
        private static void CreateLoadGroups(IAnalysisModelService service, AnalysisModel model)
        {
            // Seven groups are added, LG1 to LG7. These names are the keys that GetLoadGroup uses
            // later, and in this file only LG1 and LG2 are looked up. LG1 calls WithRelation() and
            // WithLoad() with no arguments, so it gets whatever defaults the builder supplies for
            // those settings.
            service.AddItemToModel(model, BuilderBase<StructuralLoadGroup, StructuralLoadGroupBuilder>
                .Setup()
                .WithName("LG1")
                .WithType(LoadGroupType.Permanent)
                .WithRelation()
                .WithLoad()
                .Build());

            // LG2 to LG5 follow one pattern: each is Variable with Relation.Exclusive and differs
            // only in the Load value. LG2 carries ImposedCategoryA and is the group that load case
            // LC2 points to.
            service.AddItemToModel(model, BuilderBase<StructuralLoadGroup, StructuralLoadGroupBuilder>
                .Setup()
                .WithName("LG2")
                .WithType(LoadGroupType.Variable)
                .WithRelation(Relation.Exclusive)
                .WithLoad(Load.ImposedCategoryA)
                .Build());

            // LG3 holds the wind load and uses the same Variable, Exclusive settings as LG2.
            service.AddItemToModel(model, BuilderBase<StructuralLoadGroup, StructuralLoadGroupBuilder>
                .Setup()
                .WithName("LG3")
                .WithType(LoadGroupType.Variable)
                .WithRelation(Relation.Exclusive)
                .WithLoad(Load.Wind)
                .Build());

            // LG4 holds the snow load, with the same settings as the other variable groups.
            service.AddItemToModel(model, BuilderBase<StructuralLoadGroup, StructuralLoadGroupBuilder>
                .Setup()
                .WithName("LG4")
                .WithType(LoadGroupType.Variable)
                .WithRelation(Relation.Exclusive)
                .WithLoad(Load.Snow)
                .Build());

            // LG5 holds the temperature load. It is the last Exclusive variable group.
            service.AddItemToModel(model, BuilderBase<StructuralLoadGroup, StructuralLoadGroupBuilder>
                .Setup()
                .WithName("LG5")
                .WithType(LoadGroupType.Variable)
                .WithRelation(Relation.Exclusive)
                .WithLoad(Load.Temperature)
                .Build());

            // LG6 is Accidental and uses Relation.Or instead of Exclusive. Like LG1, it calls
            // WithLoad() with no argument.
            service.AddItemToModel(model, BuilderBase<StructuralLoadGroup, StructuralLoadGroupBuilder>
                .Setup()
                .WithName("LG6")
                .WithType(LoadGroupType.Accidental)
                .WithRelation(Relation.Or)
                .WithLoad()
                .Build());

            // LG7 is Seismic and follows the same Or pattern as LG6, also with no Load argument.
            service.AddItemToModel(model, BuilderBase<StructuralLoadGroup, StructuralLoadGroupBuilder>
                .Setup()
                .WithName("LG7")
                .WithType(LoadGroupType.Seismic)
                .WithRelation(Relation.Or)
                .WithLoad()
                .Build());
        }

        /// <summary>
        /// CreateLoadCases
        /// </summary>
        /// <param name="service"></param>
        /// <param name="model"></param>
        private static void CreateLoadCases(IAnalysisModelService service, AnalysisModel model)
        {
            // LC1 fetches "LG1" and LC2 fetches "LG2" by name, so CreateLoadGroups has to run
            // first. Each case is only as valid as the group it points to.
            service.AddItemToModel(model, BuilderBase<StructuralLoadCase, StructuralLoadCaseBuilder>
                .Setup()
                .WithName("LC1")
                .WithDescription()
                .WithActionType(ActionType.Permanent)
                .WithLoadGroup(model.GetLoadGroup("LG1"))
                .WithType(LoadCaseType.Standard)
                .WithDuration()
                .Build());

            // LC2 is a Variable action linked to the Variable group LG2, just as LC1 pairs
            // Permanent with LG1. If a case is moved to a different group, its action type should
            // be kept in step with that group's type. LC2 is also the case that every point action
            // below is assigned to.
            service.AddItemToModel(model, BuilderBase<StructuralLoadCase, StructuralLoadCaseBuilder>
                .Setup()
                .WithName("LC2")
                .WithDescription()
                .WithActionType(ActionType.Variable)
                .WithLoadGroup(model.GetLoadGroup("LG2"))
                .WithType(LoadCaseType.Standard)
                .WithDuration()
                .Build());
        }

        /// <summary>
        /// CreateLoadCombinations
        /// </summary>
        /// <param name="service"></param>
        /// <param name="model"></param>
        private static void CreateLoadCombinations(IAnalysisModelService service, AnalysisModel model)
        {
            // Each WithCombination call takes a load case and two numbers: 2.5 and 3 for LC1, and
            // 1 and 2 for LC2. GetLoadCase fetches both cases by name, so CreateLoadCases must
            // have run first.
            service.AddItemToModel(model, BuilderBase<StructuralLoadCombination, StructuralLoadCombinationBuilder>
                .Setup()
                .WithName("CO1")
                .WithCategory(LoadCaseCombinationCategory.UltimateLimitState)
                .WithCombination(model.GetLoadCase("LC1"), 2.5, 3)
                .WithCombination(model.GetLoadCase("LC2"), 1, 2)
                .WithDescription("Load combination description")
                .Build());
        }


        /// <summary>
        /// CreatePointActions
        /// </summary>
        /// <param name="service"></param>
        /// <param name="model"></param>
        private static void CreatePointActions(IAnalysisModelService service, AnalysisModel model)
        {
            // F1 to F6 are built with StructuralPointActionOnEdgeBuilder and are typed as
            // StructuralPointAction<PointStructuralReferenceOnPoint>. Each is attached to a node
            // found by name. Every action in this method is -3 kN, in load case LC2, in the Global
            // coordinate system, so the minus sign sets the direction along the chosen axis.
            service.AddItemToModel(model, BuilderBase<StructuralPointAction<PointStructuralReferenceOnPoint>, StructuralPointActionOnEdgeBuilder>
                .Setup()
                .WithName("F1")
                .WithType(ActionLoadType.Standard)
                .WithDirection(ActionDirection.Z)
                .WithNode(model.GetNode("N12"))
                .WithValue(Force.FromKilonewtons(-3))
                .WithLoadCase(model.GetLoadCase("LC2"))
                .WithCoordinateSystem(CoordinateSystem.Global)
                .Build());

            // F2 is the same Z load as F1, applied at node N14.
            service.AddItemToModel(model, BuilderBase<StructuralPointAction<PointStructuralReferenceOnPoint>, StructuralPointActionOnEdgeBuilder>
                .Setup()
                .WithName("F2")
                .WithType(ActionLoadType.Standard)
                .WithDirection(ActionDirection.Z)
                .WithNode(model.GetNode("N14"))
                .WithValue(Force.FromKilonewtons(-3))
                .WithLoadCase(model.GetLoadCase("LC2"))
                .WithCoordinateSystem(CoordinateSystem.Global)
                .Build());

            // F3 puts a Z load on N9. F5 later adds an X load to the same node, so N9 carries two
            // separate actions rather than one combined force.
            service.AddItemToModel(model, BuilderBase<StructuralPointAction<PointStructuralReferenceOnPoint>, StructuralPointActionOnEdgeBuilder>
                .Setup()
                .WithName("F3")
                .WithType(ActionLoadType.Standard)
                .WithDirection(ActionDirection.Z)
                .WithNode(model.GetNode("N9"))
                .WithValue(Force.FromKilonewtons(-3))
                .WithLoadCase(model.GetLoadCase("LC2"))
                .WithCoordinateSystem(CoordinateSystem.Global)
                .Build());

            // F4 does the same for N10, which receives a second, X-direction action in F6.
            service.AddItemToModel(model, BuilderBase<StructuralPointAction<PointStructuralReferenceOnPoint>, StructuralPointActionOnEdgeBuilder>
                .Setup()
                .WithName("F4")
                .WithType(ActionLoadType.Standard)
                .WithDirection(ActionDirection.Z)
                .WithNode(model.GetNode("N10"))
                .WithValue(Force.FromKilonewtons(-3))
                .WithLoadCase(model.GetLoadCase("LC2"))
                .WithCoordinateSystem(CoordinateSystem.Global)
                .Build());

            // F5 keeps the -3 kN value but switches the direction to X, which gives N9 a
            // horizontal component in addition to F3.
            service.AddItemToModel(model, BuilderBase<StructuralPointAction<PointStructuralReferenceOnPoint>, StructuralPointActionOnEdgeBuilder>
                .Setup()
                .WithName("F5")
                .WithType(ActionLoadType.Standard)
                .WithDirection(ActionDirection.X)
                .WithNode(model.GetNode("N9"))
                .WithValue(Force.FromKilonewtons(-3))
                .WithLoadCase(model.GetLoadCase("LC2"))
                .WithCoordinateSystem(CoordinateSystem.Global)
                .Build());

            // F6 is the X-direction partner of F4 on N10.
            service.AddItemToModel(model, BuilderBase<StructuralPointAction<PointStructuralReferenceOnPoint>, StructuralPointActionOnEdgeBuilder>
                .Setup()
                .WithName("F6")
                .WithType(ActionLoadType.Standard)
                .WithDirection(ActionDirection.X)
                .WithNode(model.GetNode("N10"))
                .WithValue(Force.FromKilonewtons(-3))
                .WithLoadCase(model.GetLoadCase("LC2"))
                .WithCoordinateSystem(CoordinateSystem.Global)
                .Build());

            // F7 uses a different builder and type, with PointStructuralReferenceOnBeam, and is
            // attached to beam B3 instead of a node. It is placed with
            // CoordinateDefinition.Relative at 0.5, measured from the beam's start
            // (Origin.FromStart). It uses ExtentOfForceOnBeam.Full.
            service.AddItemToModel(model, BuilderBase<StructuralPointAction<PointStructuralReferenceOnBeam>, StructuralPointActionOnBeamBuilder>
                .Setup()
                .WithName("F7")
                .WithType(ActionLoadType.Standard)
                .WithDirection(ActionDirection.Z)
                .WithMember(model.GetBeam("B3"))
                .WithValue(Force.FromKilonewtons(-3))
                .WithLoadCase(model.GetLoadCase("LC2"))
                .WithCoordinateSystem(CoordinateSystem.Global)
                .WithOrigin(Origin.FromStart)
                .WithExtent(ExtentOfForceOnBeam.Full)
                .WithPosition(CoordinateDefinition.Relative, 0.5)
                .Build());

            // F8 repeats F7 on beam B4 with the same relative position of 0.5 from the start. B3
            // and B4 must already be in the model when GetBeam is called.
            service.AddItemToModel(model, BuilderBase<StructuralPointAction<PointStructuralReferenceOnBeam>, StructuralPointActionOnBeamBuilder>
                .Setup()
                .WithName("F8")
                .WithType(ActionLoadType.Standard)
                .WithDirection(ActionDirection.Z)
                .WithMember(model.GetBeam("B4"))
                .WithValue(Force.FromKilonewtons(-3))
                .WithLoadCase(model.GetLoadCase("LC2"))
                .WithCoordinateSystem(CoordinateSystem.Global)
                .WithOrigin(Origin.FromStart)
                .WithExtent(ExtentOfForceOnBeam.Full)
                .WithPosition(CoordinateDefinition.Relative, 0.5)
                .Build());
        }
    }
}
