/*
 * Assembles one fixed analysis model for integration tests, holding instances of many structural,
 * load and relation object kinds. CreateModel first builds materials, cross-sections, subsoils and
 * points. It then builds the members, surfaces and ribs that use them, and finally the loads,
 * connections and relations that refer to those objects by array index. All objects are joined
 * into one array and passed one by one to AddObjectToModel. That method either hands each object
 * to the injected model service or, when the parameterless constructor was used, fills the model's
 * dictionaries and validation state itself.
 */
using GarveNor;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.DataBuilders.Libraries;
using ModelExchanger.AnalysisDataModel.DataBuilders.Loads;
using ModelExchanger.AnalysisDataModel.DataBuilders.ModelInfo;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using ModelExchanger.AnalysisDataModel.Subtypes;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Integration
{
    /// <summary>
    /// Keeps no model between calls: each CreateModel call builds new objects and returns a new
    /// AnalysisModel, with new Guids for every directly constructed object.
    /// </summary>
    public class SenIntegrationTestModelBuilder
    {
        /// <summary>
        /// Null when the parameterless constructor is used; it is read only when UseModelService is
        /// true.
        /// </summary>
        private readonly IAnalysisModelService _coreModelService;
        /// <summary>
        /// Set once by each constructor and never changed, so every object added by this builder
        /// takes the same path in AddObjectToModel.
        /// </summary>
        private readonly bool UseModelService;

        /// <summary>
        /// Models built through this constructor are filled by writing straight into
        /// AnalysisModel's dictionaries, with no service involved.
        /// </summary>
        public SenIntegrationTestModelBuilder()
        {
            UseModelService = false;
        }

        public SenIntegrationTestModelBuilder(IAnalysisModelService coreModelService)
        {
            // Rejecting null here means the service path in AddObjectToModel never calls through a
            // missing service.
            _coreModelService = coreModelService ?? throw new ArgumentNullException(nameof(coreModelService));
            UseModelService = true;
        }

        /// <summary>
        /// Returns a fresh model on each call. When addModelInfo is true, a ModelInformation and a
        /// ProjectInformation made by their builders' Create are added after every other object;
        /// otherwise the model has neither. Any exception from a duplicate key or from the service
        /// reaches the caller, and the model is left half built.
        /// </summary>
        public AnalysisModel CreateModel(bool addModelInfo = false)
        {
            // Buildable objects
            var mat1 = new StructuralMaterialBuilder()
                .WithName("Mat1")
                .WithType(MaterialType.Steel)
                .WithQuality("S235")
                .Build();

            // The second material is concrete. SC2, surface S2 and the second proxy element use
            // it.
            var mat2 = new StructuralMaterialBuilder()
                .WithName("Mat2")
                .WithType(MaterialType.Concrete)
                .WithQuality("C25/11")
                .Build();

            // Index 0 is the steel material and index 1 the concrete one. Cross-sections and
            // surfaces below pick a material by this index.
            StructuralMaterial[] mats = { mat1, mat2 };

            // SC1 takes the steel material and SC2 the concrete one. Members, ribs and segments
            // later pick a section from the sections array by index.
            var crosssection1 = BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("SC1")
                .WithMaterial(mats[0])
                .Build();

            var crosssection2 = BuilderBase<StructuralCrossSection, StructuralCrossSectionBuilder>.Setup()
                .WithName("SC2")
                .WithMaterial(mats[1])
                .Build();

            StructuralCrossSection[] sections = { crosssection1, crosssection2 };

            // The two subsoils are not put in the add list. They are referenced only by the
            // surface connections SS1 and SS2.
            var subsoil1 = new SubsoilBuilder()
                .WithName("Gravel")
                .Build();

            var subsoil2 = new SubsoilBuilder()
                .WithName("Gravel2")
                .Build();

            Subsoil[] subs = { subsoil1, subsoil2 };

            // Twelve points, all at z = 0, in three groups of four. P0 to P3 form a 10 m square at
            // the origin, P4 to P7 form the outline of surface S2, and P8 to P11 form a 2 m square
            // between x, y = 2 and 4. Every later object selects its points by index into this
            // array.
            var points = new StructuralPointConnection[]
            {
                new StructuralPointConnection(Guid.NewGuid(), "P0", Length.FromMeters(0),Length.FromMeters(0),Length.FromMeters(0)),
                new StructuralPointConnection(Guid.NewGuid(), "P1", Length.FromMeters(10),Length.FromMeters(0),Length.FromMeters(0)),
                new StructuralPointConnection(Guid.NewGuid(), "P2", Length.FromMeters(10),Length.FromMeters(10),Length.FromMeters(0)),
                new StructuralPointConnection(Guid.NewGuid(), "P3", Length.FromMeters(0),Length.FromMeters(10),Length.FromMeters(0)),

                new StructuralPointConnection(Guid.NewGuid(), "P4", Length.FromMeters(100),Length.FromMeters(0),Length.FromMeters(0)),
                new StructuralPointConnection(Guid.NewGuid(), "P5", Length.FromMeters(110),Length.FromMeters(0),Length.FromMeters(0)),
                new StructuralPointConnection(Guid.NewGuid(), "P6", Length.FromMeters(110),Length.FromMeters(10),Length.FromMeters(0)),
                new StructuralPointConnection(Guid.NewGuid(), "P7", Length.FromMeters(0),Length.FromMeters(10),Length.FromMeters(0)),

                new StructuralPointConnection(Guid.NewGuid(), "P8", Length.FromMeters(2),Length.FromMeters(2),Length.FromMeters(0)),
                new StructuralPointConnection(Guid.NewGuid(), "P9", Length.FromMeters(4),Length.FromMeters(2),Length.FromMeters(0)),
                new StructuralPointConnection(Guid.NewGuid(), "P10", Length.FromMeters(4),Length.FromMeters(4),Length.FromMeters(0)),
                new StructuralPointConnection(Guid.NewGuid(), "P11", Length.FromMeters(2),Length.FromMeters(4),Length.FromMeters(0))
            };

            // Each member gets three consecutive points and one section. Here member1 takes P0, P1
            // and P2 with SC1.
            var member1 = BuilderBase<StructuralCurveMember, StructuralCurveMemberBuilder>.Setup()
                .WithCrossSection(sections[0])
                .WithNodes(new StructuralPointConnection[] { points[0], points[1], points[2] })
                .Build();

            var member2 = BuilderBase<StructuralCurveMember, StructuralCurveMemberBuilder>.Setup()
                .WithCrossSection(sections[1])
                .WithNodes(new StructuralPointConnection[] { points[3], points[4], points[5] })
                .Build();

            var member3 = BuilderBase<StructuralCurveMember, StructuralCurveMemberBuilder>.Setup()
                .WithCrossSection(sections[1])
                .WithNodes(new StructuralPointConnection[] { points[6], points[7], points[8] })
                .Build();

            // member4 has the same section and points as member1. It differs only once its
            // ArbitraryDefinition is set to a varying member further down.
            var member4 = BuilderBase<StructuralCurveMember, StructuralCurveMemberBuilder>.Setup()
                .WithCrossSection(sections[0])
                .WithNodes(new StructuralPointConnection[] { points[0], points[1], points[2] })
                .Build();

            // The order of this array matters because later code picks members by index. For
            // example, curveMembers1D[0] is member1 for the beam loads, the rigid relations, the
            // curve connection and the beam thermal load.
            var curveMembers1D = new StructuralCurveMember[] { member1, member2, member3, member4 };

            // Each surface is a closed loop of four straight two-point edges, and the last edge
            // returns to the first point: S1 runs P0→P1→P2→P3→P0. S1 has a constant 50 mm
            // thickness and the steel material. S2 has the concrete material and a MemberThickness
            // built with the GlobalX distribution, the values 1563.3 and 210, and the points P4
            // and P6.
            var surfaceMembers2D = new StructuralSurfaceMember[]
            {
                new StructuralSurfaceMember(Guid.NewGuid(), "S1", new List<Curve<StructuralPointConnection>>()
                {
                    new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new List<StructuralPointConnection>{points[0],points[1] }),
                    new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new List<StructuralPointConnection>{points[1],points[2] }),
                    new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new List<StructuralPointConnection>{points[2],points[3] }),
                    new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new List<StructuralPointConnection>{points[3],points[0] }),
                }, mats[0],
                Length.FromMillimeters(50)),

                new StructuralSurfaceMember(Guid.NewGuid(), "S2", new List<Curve<StructuralPointConnection>>()
                {
                    new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new List<StructuralPointConnection>{points[4],points[5] }),
                    new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new List<StructuralPointConnection>{points[5],points[6] }),
                    new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new List<StructuralPointConnection>{points[6],points[7] }),
                    new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new List<StructuralPointConnection>{points[7],points[4] }),
                }, mats[1],
                BuilderBase<MemberThickness<StructuralPointConnection>, MemberThicknessBuilder<StructuralPointConnection>>.Setup()
                .WithThickness(SurfaceDistributionVarying.GlobalX, 1563.3, points[4], 210, points[6])
                .Build()
                ),
            };

            // Ribs are built on S1 from all twelve points with SC1 through QuickBuild(1, 1). Every
            // resulting rib is added, but later objects refer only to ribs[0]: the two rib line
            // loads, the rib moment, a curve connection and a rib thermal load.
            var ribs = new StructuralCurveMemberRibBuilder()
                .WithCrossSection(sections[0])
                .WithNodes(points)
                .WithSurface(surfaceMembers2D[0])
                .QuickBuild(1, 1).ToArray();

            // not buildable objects

            var loadGroups = new StructuralLoadGroup[] { new StructuralLoadGroup(Guid.NewGuid(), "LG1", LoadGroupType.Permanent) };

            // Both load cases belong to LG1. Loads below pick a case by index: loadCases[0] is LC1
            // and loadCases[1] is LC2.
            var loadCases = new StructuralLoadCase[]
            {
                 new StructuralLoadCase(Guid.NewGuid(), "LC1", ActionType.Permanent, loadGroups[0], LoadCaseType.SelfWeightCalculated),
                 new StructuralLoadCase(Guid.NewGuid(), "LC2", ActionType.Permanent, loadGroups[0], LoadCaseType.Live),
            };

            // Nodal forces of 5, 10 and 7 kN on P0, P1 and P2, all in LC2. The names F1 and F2
            // appear again among the beam line loads. In the dictionary path they do not collide,
            // because names are indexed per runtime type and the two closed generic types differ.
            var pointActions = new StructuralPointAction<PointStructuralReferenceOnPoint>[]
            {
                new StructuralPointAction<PointStructuralReferenceOnPoint>(Guid.NewGuid(), "F1", Force.FromKilonewtons(5), loadCases[1],PointForceAction.OnNode,new PointStructuralReferenceOnPoint(points[0])),
                new StructuralPointAction<PointStructuralReferenceOnPoint>(Guid.NewGuid(), "F2", Force.FromKilonewtons(10), loadCases[1],PointForceAction.OnNode,new PointStructuralReferenceOnPoint(points[1])),
                new StructuralPointAction<PointStructuralReferenceOnPoint>(Guid.NewGuid(), "F3", Force.FromKilonewtons(7),loadCases[1],PointForceAction.OnNode,new PointStructuralReferenceOnPoint(points[2])),
            };

            // Free point actions are set up with only a name and a load case; all their other
            // properties come from the builder.
            var pointActions2 = new StructuralPointActionFree[]
            {
                new StructuralPointActionFreeBuilder().WithName("SPA1").WithLoadCase(loadCases[0]).Build(),
                new StructuralPointActionFreeBuilder().WithName("SPA2").WithLoadCase(loadCases[1]).Build()
            };

            // One support on each surface outline: Sn1 at P0 on S1, and Sn2 at P5 on S2.
            var pointSupports = new StructuralPointSupport[]
            {
                new StructuralPointSupport(Guid.NewGuid(), "Sn1", points[0]),
                new StructuralPointSupport(Guid.NewGuid(), "Sn2", points[5])
            };

            // Each opening takes the Edges of its own surface as its curves, so O1 follows the
            // outline of S1 and O2 the outline of S2.
            var openings = new StructuralSurfaceMemberOpening[]
            {
                BuilderBase<StructuralSurfaceMemberOpening, StructuralSurfaceMemberOpeningBuilder>.Setup()
                    .WithName("O1")
                    .WithMember2D(surfaceMembers2D[0])
                    .WithCurves(surfaceMembers2D[0].Edges)
                    .Build(),
                BuilderBase<StructuralSurfaceMemberOpening, StructuralSurfaceMemberOpeningBuilder>.Setup()
                    .WithName("O2")
                    .WithMember2D(surfaceMembers2D[1])
                    .WithCurves(surfaceMembers2D[1].Edges)
                    .Build()
            };

            // Each region takes its surface's edges and copies the surface material, so R1 is
            // steel and R2 concrete.
            var subregions = new StructuralSurfaceMemberRegion[]
            {
                BuilderBase<StructuralSurfaceMemberRegion, StructuralSurfaceMemberRegionBuilder>.Setup()
                    .WithName("R1")
                    .WithMember2D(surfaceMembers2D[0])
                    .WithCurves(surfaceMembers2D[0].Edges)
                    .WithMaterial(surfaceMembers2D[0].Material)
                    .Build(),
                BuilderBase<StructuralSurfaceMemberRegion, StructuralSurfaceMemberRegionBuilder>.Setup()
                    .WithName("R2")
                    .WithMember2D(surfaceMembers2D[1])
                    .WithCurves(surfaceMembers2D[1].Edges)
                    .WithMaterial(surfaceMembers2D[1].Material)
                    .Build()
            };

            // Edge connections on three kinds of owner, a surface, an opening and a region, with
            // the edge index arguments 1, 3 and 3. The owner is passed positionally, so each kind
            // has its own constructor overload.
            var connections2D = new StructuralEdgeConnection[]
            {
                new StructuralEdgeConnection(Guid.NewGuid(), "Sec1", surfaceMembers2D[0], 1),
                new StructuralEdgeConnection(Guid.NewGuid(), "Sec2", openings[0],3),
                new StructuralEdgeConnection(Guid.NewGuid(), "Sec3", subregions[0],3),
            };

            // Line loads of 5 and 10 N/m on member1 and member2, both in LC2.
            var loadCurves1D = new StructuralCurveAction<CurveStructuralReferenceOnBeam>[]
            {
                new StructuralCurveAction<CurveStructuralReferenceOnBeam>(Guid.NewGuid(),"F1", CurveForceAction.Beam,ForcePerLength.FromNewtonsPerMeter(5),loadCases[1],new CurveStructuralReferenceOnBeam(curveMembers1D[0])),
                new StructuralCurveAction<CurveStructuralReferenceOnBeam>(Guid.NewGuid(), "F2", CurveForceAction.Beam, ForcePerLength.FromNewtonsPerMeter(10),loadCases[1],new CurveStructuralReferenceOnBeam(curveMembers1D[1])),
            };

            // Both rib line loads, 5 and 10 N/m in LC2, act on the same rib, ribs[0].
            var loadCurves1DRib = new StructuralCurveAction<CurveStructuralReferenceOnRib>[]
            {
                new StructuralCurveAction<CurveStructuralReferenceOnRib>(Guid.NewGuid(),"RF1", CurveForceAction.Rib, ForcePerLength.FromNewtonsPerMeter(5),loadCases[1],new CurveStructuralReferenceOnRib(ribs[0])),
                new StructuralCurveAction<CurveStructuralReferenceOnRib>(Guid.NewGuid(), "RF2", CurveForceAction.Rib, ForcePerLength.FromNewtonsPerMeter(10),loadCases[1],new CurveStructuralReferenceOnRib(ribs[0])),
            };

            // A single surface edge relation on S1, with the edge index argument 2.
            var edgeRelationships = new RelConnectsSurfaceEdge[]
            {
                new RelConnectsSurfaceEdge(Guid.NewGuid(), "L01", surfaceMembers2D[0], 2)
            };

            // Member relations on member3, member2 and member1, in that order; member4 has none.
            var relbeams = new RelConnectsStructuralMember[]
            {
                new RelConnectsStructuralMember(Guid.NewGuid(), "H1", curveMembers1D[2]),
                new RelConnectsStructuralMember(Guid.NewGuid(), "H2", curveMembers1D[1]),
                new RelConnectsStructuralMember(Guid.NewGuid(), "H3", curveMembers1D[0]),
            };

            // Moments of 5 N·m in LC2 at P1 and at P8; P8 lies inside S1 rather than on its
            // outline.
            var pointMoments = new StructuralPointMoment<PointStructuralReferenceOnPoint>[]
            {
                new StructuralPointMoment<PointStructuralReferenceOnPoint>(Guid.NewGuid(),"M1" ,PointForceAction.OnNode ,Torque.FromNewtonMeters(5),loadCases[1],new PointStructuralReferenceOnPoint(points[1])),
                new StructuralPointMoment<PointStructuralReferenceOnPoint>(Guid.NewGuid(),"M2" ,PointForceAction.OnNode ,Torque.FromNewtonMeters(5),loadCases[1],new PointStructuralReferenceOnPoint(points[8])),
            };

            // Both surface connections attach S1, one to each subsoil; S2 gets no surface
            // connection.
            var surfaceConnections = new StructuralSurfaceConnection[]
            {
                new StructuralSurfaceConnection(Guid.NewGuid(), "SS1", surfaceMembers2D[0], subs[0]),
                new StructuralSurfaceConnection(Guid.NewGuid(), "SS2", surfaceMembers2D[0], subs[1]),
            };

            // One curve connection is set on a member and one on a rib. WithMember and
            // WithMemberRib select which kind of target each one holds.
            var curveConnections = new StructuralCurveConnection[]
            {
                BuilderBase<StructuralCurveConnection, StructuralCurveConnectionBuilder>.Setup()
                    .WithMember(curveMembers1D[0])
                    .Build(),
                BuilderBase<StructuralCurveConnection, StructuralCurveConnectionBuilder>.Setup()
                    .WithMemberRib(ribs[0])
                    .Build()
            };

            // Rigid links between P0 and P1, and between P2 and P3.
            var rigidLinks = new RelConnectsRigidLink[]
            {
                BuilderBase<RelConnectsRigidLink, RelConnectsRigidLinkBuilder>.Setup()
                    .WithNodes(new List<StructuralPointConnection>() { points[0], points[1] })
                    .Build(),

                BuilderBase<RelConnectsRigidLink, RelConnectsRigidLinkBuilder>.Setup()
                    .WithNodes(new List<StructuralPointConnection>() { points[2], points[3] })
                    .Build()
            };

            // The load on S1's edge is typed as IAnalysisObject, since the array only feeds the
            // concatenation further down.
            var loadCurvesOnEdge = new IAnalysisObject[]
            {
                BuilderBase<StructuralCurveAction<CurveStructuralReferenceOnEdge>, StructuralCurveActionOnEdgeBuilder>.Setup()
                    .WithSurface(surfaceMembers2D[0])
                    .WithLoadCase(loadCases[0])
                    .Build()
            };

            // IAnalysisObject lets three different closed generic StructuralCurveMoment types
            // share one array: a moment on member1, one on an edge of S1 and one on ribs[0], all
            // in LC1.
            var loadMoments = new IAnalysisObject[]
            {
                BuilderBase<StructuralCurveMoment<CurveStructuralReferenceOnBeam>, StructuralCurveMomentOnBeamBuilder>.Setup()
                    .WithMember(curveMembers1D[0])
                    .WithLoadCase(loadCases[0])
                    .Build(),

                BuilderBase<StructuralCurveMoment<CurveStructuralReferenceOnEdge>, StructuralCurveMomentOnEdgeBuilder>.Setup()
                    .WithSurface(surfaceMembers2D[0])
                    .WithLoadCase(loadCases[0])
                    .Build(),

                BuilderBase<StructuralCurveMoment<CurveStructuralReferenceOnRib>, StructuralCurveMomentOnRibBuilder>.Setup()
                    .WithRib(ribs[0])
                    .WithLoadCase(loadCases[0])
                    .Build()
            };

            // One thermal surface load on S1 in LC1.
            var surfaceActionT = new StructuralSurfaceActionThermal[]
            {
                BuilderBase<StructuralSurfaceActionThermal, StructuralSurfaceActionThermalBuilder>.Setup()
                    .WithLoadCase(loadCases[0])
                    .WithSurface(surfaceMembers2D[0])
                    .Build()
            };

            // Two rigid member relations. The first links P0 to S2 with the index argument 1,
            // through the node-and-edge setup. The second links member1 to member2, through the
            // two-beam setup.
            var rigidMemberRel = new RelConnectsRigidMember[]
            {
                BuilderBase<RelConnectsRigidMember, RelConnectsRigidMemberBuilder>.Setup()
                    .AsConnectionBetweenNodeAndEdge(points[0], surfaceMembers2D[1], 1)
                    .Build(),

                BuilderBase<RelConnectsRigidMember, RelConnectsRigidMemberBuilder>.Setup()
                    .AsConnectionBetweenTwoBeams(curveMembers1D[0], curveMembers1D[1])
                    .Build()
            };

            // One proxy element for each material.
            var proxyElements = new StructuralProxyElement[]
            {
                BuilderBase<StructuralProxyElement, StructuralProxyElementBuilder>.Setup()
                    .WithMaterial(mat1)
                    .Build(),

                BuilderBase<StructuralProxyElement, StructuralProxyElementBuilder>.Setup()
                    .WithMaterial(mat2)
                    .Build(),
            };

            // Two storeys with heights of 3 m and 6 m; nothing else in the model refers to them.
            var storeys = new StructuralStorey[]
            {
                BuilderBase<StructuralStorey, StructuralStoreyBuilder>.Setup()
                    .WithHeight(Length.FromMeters(3))
                    .Build(),

                BuilderBase<StructuralStorey, StructuralStoreyBuilder>.Setup()
                    .WithHeight(Length.FromMeters(6))
                    .Build(),
            };

            // Two segments with spans of .25 and .75, which add up to 1. The first takes both
            // sections and is aligned top centre; the second takes only SC2 and is centred. The
            // segments are not added to the model themselves.
            var segments = new ArbitraryDefinitionSegment[]
            {
                BuilderBase<ArbitraryDefinitionSegment, ArbitraryDefinitionSegmentBuilder>.Setup()
                    .WithCrossSections(sections[0], sections[1])
                    .WithAlignment(CurveAlignment.TopCenter)
                    .WithSpan(.25)
                    .Build(),

                BuilderBase<ArbitraryDefinitionSegment, ArbitraryDefinitionSegmentBuilder>.Setup()
                    .WithCrossSection(sections[1])
                    .WithAlignment(CurveAlignment.Centre)
                    .WithSpan(.75)
                    .Build()
            };

            // Both varying members receive the same segments array, so they hold the same segment
            // objects.
            var members1DV = new StructuralCurveMemberVarying[]
            {
                BuilderBase<StructuralCurveMemberVarying, StructuralCurveMemberVaryingBuilder>.Setup()
                    .WithSegments(segments)
                    .Build(),

                BuilderBase<StructuralCurveMemberVarying, StructuralCurveMemberVaryingBuilder>.Setup()
                    .WithSegments(segments)
                    .Build(),
            };

            // Done after both objects exist. member4 is already in curveMembers1D, so the member
            // added to the model carries this link.
            member4.ArbitraryDefinition = members1DV[0];

            // Rigid crosses between member1 and member2, and between member1 and member3.
            var rigidCross = new RelConnectsRigidCross[]
            {
                BuilderBase<RelConnectsRigidCross, RelConnectsRigidCrossBuilder>.Setup()
                    .WithMembers(curveMembers1D[0],curveMembers1D[1])
                    .Build(),

                BuilderBase<RelConnectsRigidCross, RelConnectsRigidCrossBuilder>.Setup()
                    .WithMembers(curveMembers1D[0],curveMembers1D[2])
                    .Build()
            };

            // Constant 30 °C thermal loads, one on member1 in LC1 and one on ribs[0] in LC2.
            var loadCurveThermals = new StructuralCurveActionThermal[]
            {
                BuilderBase<StructuralCurveActionThermal, StructuralCurveActionThermalBuilder>.Setup()
                    .WithLoadCase(loadCases[0])
                    .AsConstantLoadOnBeam(curveMembers1D[0], new Temperature(30, TemperatureUnit.DegreeCelsius))
                    .Build(),

                BuilderBase<StructuralCurveActionThermal, StructuralCurveActionThermalBuilder>.Setup()
                    .WithLoadCase(loadCases[1])
                    .AsConstantLoadOnRib(ribs[0], new Temperature(30, TemperatureUnit.DegreeCelsius))
                    .Build(),
            };

            // The first distribution uses only S1's edges; the second uses S2's edges plus
            // member2. Of the two, only distrib[1] is loaded, by the third surface action below.
            StructuralSurfaceActionDistribution[] distrib =
            {
                BuilderBase<StructuralSurfaceActionDistribution, StructuralSurfaceActionDistributionBuilder> .Setup()
                .WithEdges(surfaceMembers2D[0].Edges)
                .Build(),

                BuilderBase<StructuralSurfaceActionDistribution, StructuralSurfaceActionDistributionBuilder> .Setup()
                .WithEdges(surfaceMembers2D[1].Edges)
                .WithMembers1D(new StructuralCurveMember[] { curveMembers1D[1] })
                .Build()
            };

            // ILoadAnalysisObject lets forces and moments of four different closed generic types
            // share one array. Forces name their target with WithOpening or WithSubregion, and
            // moments with WithSurface, on the same openings and regions. Targets at index 0 take
            // LC1 and targets at index 1 take LC2.
            var loadOpeningEdges = new ILoadAnalysisObject[]
            {
                BuilderBase<StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>, StructuralCurveActionOnOpeningEdgeBuilder>.Setup()
                    .WithName("LF_opening_1")
                    .WithOpening(openings[0])
                    .WithLoadCase(loadCases[0])
                    .Build(),

                BuilderBase<StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>, StructuralCurveActionOnOpeningEdgeBuilder>.Setup()
                    .WithName("LF_opening_2")
                    .WithOpening(openings[1])
                    .WithLoadCase(loadCases[1])
                    .Build(),

                BuilderBase<StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>, StructuralCurveActionOnSubregionEdgeBuilder>.Setup()
                    .WithName("LF_region_1")
                    .WithSubregion(subregions[0])
                    .WithLoadCase(loadCases[0])
                    .Build(),

                BuilderBase<StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>, StructuralCurveActionOnSubregionEdgeBuilder>.Setup()
                    .WithName("LF_region_2")
                    .WithSubregion(subregions[1])
                    .WithLoadCase(loadCases[1])
                    .Build(),

                BuilderBase<StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>, StructuralCurveMomentOnOpeningEdgeBuilder>.Setup()
                    .WithName("LM_opening_1")
                    .WithSurface(openings[0])
                    .WithLoadCase(loadCases[0])
                    .Build(),

                BuilderBase<StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>, StructuralCurveMomentOnOpeningEdgeBuilder>.Setup()
                    .WithName("LM_opening_2")
                    .WithSurface(openings[1])
                    .WithLoadCase(loadCases[1])
                    .Build(),

                BuilderBase<StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>, StructuralCurveMomentOnSubregionEdgeBuilder>.Setup()
                    .WithName("LM_region_1")
                    .WithSurface(subregions[0])
                    .WithLoadCase(loadCases[0])
                    .Build(),

                BuilderBase<StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>, StructuralCurveMomentOnSubregionEdgeBuilder>.Setup()
                    .WithName("LM_region_2")
                    .WithSurface(subregions[1])
                    .WithLoadCase(loadCases[1])
                    .Build()
            };

            // Three ways to place a surface load: on S1 directly in LC1, on region R2 in LC2, and
            // through the distribution distrib[1] in LC1.
            var surfaceActions = new StructuralSurfaceAction[]
            {
                BuilderBase<StructuralSurfaceAction, StructuralSurfaceActionBuilder> .Setup()
                .WithSurface(surfaceMembers2D[0])
                .WithLoadCase(loadCases[0])
                .Build(),

                BuilderBase<StructuralSurfaceAction, StructuralSurfaceActionBuilder> .Setup()
                .WithRegion(subregions[1])
                .WithLoadCase(loadCases[1])
                .Build(),

                BuilderBase<StructuralSurfaceAction, StructuralSurfaceActionBuilder> .Setup()
                .WithDistribution(distrib[1])
                .WithLoadCase(loadCases[0])
                .Build()
            };

            // BUILD MODEL
            var model = new AnalysisModel();

            // Every array built above is joined into one sequence, and this order is the order of
            // insertion. In the dictionary path, a duplicate Id or type-and-name is therefore
            // reported on the later object. ToArray evaluates the chain once, before the loop.
            IAnalysisObject[] toAdd = points.AsEnumerable<IAnalysisObject>()
                .Concat(mats)
                .Concat(sections)
                .Concat(members1DV)
                .Concat(curveMembers1D)
                .Concat(surfaceMembers2D)
                .Concat(ribs)
                .Concat(loadGroups)
                .Concat(loadCases)
                .Concat(pointActions2)
                .Concat(pointActions)
                .Concat(pointSupports)
                .Concat(openings)
                .Concat(subregions)
                .Concat(connections2D)
                .Concat(loadCurves1D)
                .Concat(loadCurves1DRib)
                .Concat(edgeRelationships)
                .Concat(relbeams)
                .Concat(pointMoments)
                .Concat(surfaceConnections)
                .Concat(curveConnections)
                .Concat(loadMoments)
                .Concat(loadCurvesOnEdge)
                .Concat(rigidLinks)
                .Concat(surfaceActionT)
                .Concat(rigidMemberRel)
                .Concat(proxyElements)
                .Concat(storeys)
                .Concat(rigidCross)
                .Concat(loadCurveThermals)
                .Concat(distrib)
                .Concat(loadOpeningEdges)
                .Concat(surfaceActions)
                .ToArray();

            // An exception for one object ends the loop and leaves the model with only the objects
            // added before it.
            foreach (IAnalysisObject obj in toAdd)
                AddObjectToModel(model, obj);

            if (addModelInfo)
            {
                // Added only after all other objects. In the dictionary path, AddObjectToModel
                // also stores them in model.ModelInformation and model.ProjectInformation.
                AddObjectToModel(model, BuilderBase<ModelInformation, ModelInformationBuilder>.Create());
                AddObjectToModel(model, BuilderBase<ProjectInformation, ProjectInformationBuilder>.Create());
            }

            return model;
        }

        /// <summary>
        /// Registers one object through one of two paths, chosen by UseModelService. The dictionary
        /// path does four things: it indexes the object by Id in the whole model; it indexes it by
        /// Id and by runtime type plus name in the structural part; it records an Unknown
        /// validation state; and it fills the information properties. Dictionary.Add throws
        /// ArgumentException on a repeated Id, or on a repeated name within one runtime type.
        /// </summary>
        private void AddObjectToModel(AnalysisModel model, IAnalysisObject instance)
        {
            // Null objects are skipped on both paths, before any dictionary or service is touched.
            if (instance == null)
                return;

            if (UseModelService)
            {
                // The service does all the registration for this object; none of the dictionary
                // steps below run.
                _coreModelService.AddItemToModel(model, instance);
                return;
            }

            // Add to dictionaries

            // Like the model service, the object gets its owning model; the validators read it.
            if (instance is StructuralAnalysisObjectBase analysisObject)
                analysisObject.Model = model;
            // Every non-null object reaches this point, including information objects, so all of
            // them can be found by Id.
            model.DictionaryById.Add(instance.Id, instance);

            // Information objects are kept out of the structural dictionaries, even when they also
            // implement IStructuralAnalysisObject.
            if (instance is IStructuralAnalysisObject structuralInstance && !(instance is IAnalysisInformationObject))
            {
                model.StructuralAnalysisModel.DictionaryById.Add(instance.Id, structuralInstance);

                // The runtime type is used, so each closed generic gets its own bucket. For
                // example, StructuralPointAction<PointStructuralReferenceOnPoint> and
                // StructuralCurveAction<CurveStructuralReferenceOnBeam> are kept apart.
                Type instanceType = structuralInstance.GetType();

                // The per-type name dictionary is created the first time an object of that runtime
                // type arrives.
                if (!model.StructuralAnalysisModel.ObjectDictionary.ContainsKey(instanceType))
                {
                    model.StructuralAnalysisModel.ObjectDictionary.Add(instanceType, new Dictionary<string, IStructuralAnalysisObject>());
                }

                // Names must be unique within one runtime type. A second object with the same type
                // and name makes this Add throw after the object is already in both Id
                // dictionaries, and before its validation state is recorded.
                model.StructuralAnalysisModel.ObjectDictionary[instanceType].Add(structuralInstance.Name, structuralInstance);

                // special cases

                if (structuralInstance is IHasSubsoil withSubsoil && withSubsoil.Subsoil != null)
                {
                    // Subsoils enter the model only through this branch, from a structural object
                    // that implements IHasSubsoil with a non-null Subsoil.
                    model.StructuralAnalysisModel.SubSoilSet.Add(withSubsoil.Subsoil);
                }

            }

            // Special cases

            if (instance is ProjectInformation projectInformation)
            {
                // There is no check for an earlier value: a later ProjectInformation replaces any
                // earlier one.
                model.ProjectInformation = projectInformation;
            }

            if (instance is ModelInformation modelInformation)
            {
                // The same rule holds here: the last ModelInformation added is the one the model
                // keeps.
                model.ModelInformation = modelInformation;
            }

            // Finally, add to validation state dictionary
            model.ObjectValidationState.Add(instance.Id, ValidationState.Unknown);
        }

    }
}
