/*
 * Adds a fixed set of connection, support, subsoil, rib and related items to an analysis model,
 * with every name and value written as a literal. Each added item is made by calling a builder's
 * Setup, a chain of configuring calls and Build, and the result is passed together with the model
 * to service.AddItemToModel. Inputs such as nodes, surfaces, beams, the rib and the material are
 * fetched from the same model by string names. The model is therefore the only state the methods
 * share, and those names must already resolve when a method runs. CreateStructuralCurveConnections
 * reads back rib B37, so CreateStructuralCurveMemberRibs must run before it.
 */
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Integration
{
    public static partial class HouseBuilder
    {
        /// <summary>
        /// Adds three curve edges to surface S8. ES1 and ES2 each span two nodes, while ES3 is
        /// given a curve instead of a node pair. ES3 reuses N87 from ES1 and N90 from ES2, so
        /// renaming or moving either node changes two edges at once.
        /// </summary>
        private static void CreateCurveEdges( IAnalysisModelService service, AnalysisModel model )
        {

            // ES1 and ES2 pass a node pair through WithNodes, while ES3 passes a curve through
            // WithCurves; each edge here uses one or the other, not both.
            service.AddItemToModel(model, StructuralCurveEdgeBuilder.Setup().WithName("ES1")
                                                                                          .WithMember2D(model.GetSurface("S8"))
                                                                                          .WithNodes(model.GetNodes("N87", "N88"))
                                                                                          .Build()
            );


            service.AddItemToModel(model, StructuralCurveEdgeBuilder.Setup().WithName("ES2")
                                                            .WithMember2D(model.GetSurface("S8"))
                                                            .WithNodes(
                                                                       model.GetNodes("N89",
                                                                                      "N90"))
                                                            .Build()
            );


            // ES3's curve is built by CurveBuilder over point connections, with N87, N90 and N94
            // passed to WithNodesOfArc3P. The curve's Build runs before the edge's Build because
            // the finished curve is the argument.
            service.AddItemToModel(model, StructuralCurveEdgeBuilder.Setup().WithName("ES3")
                                                            .WithMember2D(model.GetSurface("S8"))
                                                            .WithCurves(CurveBuilder<StructuralPointConnection>.Setup().WithNodesOfArc3P(model.GetNode("N87"), model.GetNode("N90"), model.GetNode("N94"))
                                                                                        .Build())
                                                            .Build()
            );
        }

        /// <summary>
        /// Adds one point support, Sn1, at node N65 with the Fixed boundary condition.
        /// </summary>
        private static  void CreatePointSupports( IAnalysisModelService service, AnalysisModel model )
        {

            service.AddItemToModel(model, StructuralPointSupportBuilder.Setup().WithName("Sn1")
                                                                                                             .WithBoundaryCondition(BoundaryNodeCondition.Fixed)
                                                                                                             .WithNode(model.GetNode("N65"))
                                                                                                             .Build()
            );
        }

        /// <summary>
        /// Adds twenty-two RelConnectsStructuralMember items named H1 to H22. Each is bound to one
        /// beam through WithCurve and given six Free constraints. Fourteen come from the first loop
        /// and two from the second, both driven by parallel name arrays; the other six are written
        /// out one by one. H11 takes Position.Begin and H12 takes Position.End, while every other
        /// item takes Position.Both.
        /// </summary>
        private static void CreateRelConnectStructuralMembers( IAnalysisModelService service , AnalysisModel model)
        {
            #region Beams

            // hips and beams are parallel arrays: entry i of hips names the item and entry i of
            // beams names its beam. So i = 0 pairs H1 with B10, i = 9 pairs H18 with B25, and i =
            // 13 pairs H22 with B31. Adding a name to one array means adding its partner at the
            // same index in the other.
            var hips = new[]{"H1","H2","H3","H4","H5","H6","H7","H8","H9","H18","H19","H20","H21","H22"};
            var beams   = new[]{"B10","B11","B12","B16","B17","B18","B22","B23","B24","B25","B26","B27","B29","B31"};

            // The bound comes from hips alone. If beams is shorter, beams[i] throws
            // IndexOutOfRangeException; if it is longer, its extra entries are skipped without
            // notice.
            for (var i = 0; i < hips.Length; i++)
            {
                // All six constraint arguments are Free and the position is Both for every pair in
                // this loop, so only the name and the beam vary.
                service.AddItemToModel(model,
                                       RelConnectsStructuralMemberBuilder.Setup()
                                           .WithName(hips[i])
                                           .WithCurve(model.GetBeam(beams[i]))
                                           .WithPosition(Position.Both,
                                                         ConstraintType.Free,
                                                         ConstraintType.Free,
                                                         ConstraintType.Free,
                                                         ConstraintType.Free,
                                                         ConstraintType.Free,
                                                         ConstraintType.Free)
                                           .Build()
                );
            }
            #endregion

            #region Columns

            // Reassigns both variables to new two-element arrays for the second batch, pairing H17
            // with B21 and H10 with B28. The trailing comma after "B28" is legal C# and adds no
            // element, so both arrays still have length 2.
            hips  = new[]{"H17","H10"};
            beams = new[]{"B21","B28",};

            // Same body and same length rule as the first loop: hips.Length sets the count, so the
            // two arrays must keep matching lengths.
            for( int i = 0; i < hips.Length; i++ )
            {
                service.AddItemToModel( model,
                                        RelConnectsStructuralMemberBuilder.Setup()
                                            .WithName( hips[ i ] )
                                            .WithCurve( model.GetBeam( beams[ i ] ) )
                                           .WithPosition( Position.Both, ConstraintType.Free,
                                                          ConstraintType.Free,
                                                          ConstraintType.Free,
                                                          ConstraintType.Free, ConstraintType.Free,
                                                          ConstraintType.Free )
                                           .Build()
                );
            }
            #endregion

            #region 

            // H11 on beam B30 is the only item in this method given Position.Begin; all six
            // constraints stay Free as elsewhere.
            service.AddItemToModel(
                                   model,
                                   RelConnectsStructuralMemberBuilder.Setup()
                                       .WithName("H11")
                                       .WithCurve(model.GetBeam("B30"))
                                       .WithPosition(Position.Begin,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free)
                                       .Build()
            );

            // H12 on beam B13 is the only item in this method given Position.End.
            service.AddItemToModel( model,
                                    RelConnectsStructuralMemberBuilder.Setup()
                                       .WithName( "H12" )
                                       .WithCurve( model.GetBeam( "B13" ) )
                                       .WithPosition( Position.End, ConstraintType.Free,
                                                      ConstraintType.Free,
                                                      ConstraintType.Free,
                                                      ConstraintType.Free, ConstraintType.Free,
                                                      ConstraintType.Free )
                                           .Build()
                );

            // H13 to H16, on B14, B15, B19 and B20, repeat the first loop's settings of
            // Position.Both and six Free constraints. They are written out individually rather
            // than added to the hips and beams arrays.
            service.AddItemToModel(model,
                                   RelConnectsStructuralMemberBuilder.Setup()
                                       .WithName("H13")
                                       .WithCurve(model.GetBeam("B14"))
                                       .WithPosition(Position.Both,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free)
                                       .Build()
            );

            service.AddItemToModel(model,
                                   RelConnectsStructuralMemberBuilder.Setup()
                                       .WithName("H14")
                                       .WithCurve(model.GetBeam("B15"))
                                       .WithPosition(Position.Both,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free)
                                       .Build()
            );

            service.AddItemToModel(model,
                                   RelConnectsStructuralMemberBuilder.Setup()
                                       .WithName("H15")
                                       .WithCurve(model.GetBeam("B19"))
                                       .WithPosition(Position.Both,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free)
                                       .Build()
            );

            service.AddItemToModel(model,
                                   RelConnectsStructuralMemberBuilder.Setup()
                                       .WithName("H16")
                                       .WithCurve(model.GetBeam("B20"))
                                       .WithPosition(Position.Both,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free,
                                                     ConstraintType.Free)
                                       .Build()
            ); ;
            #endregion

        }

        /// <summary>
        /// Adds three surface-edge links, L1, L2 and L3, all on surface S8 with six Free
        /// constraints. They differ in the integer passed with the surface to WithMember2D (3, 0
        /// and 2) and in their positions. WithPosition here takes Origin first and
        /// CoordinateDefinition second, the reverse of the edge and curve connection builders
        /// below. The enum types stop a swap of those two arguments, but the compiler cannot catch
        /// a swap of the two numbers.
        /// </summary>
        private static  void CreateRelConnectsSurfaceEdges( IAnalysisModelService service, AnalysisModel model )
        {

            // L1 uses Relative coordinates from the start with the numbers 0 and 1.
            service.AddItemToModel(model, RelConnectsSurfaceEdgeBuilder.Setup().WithName("L1")
                                                                                                 .WithMember2D(model.GetSurface("S8"), 3)
                                                                                                 .WithPosition(Origin.FromStart, CoordinateDefinition.Relative, 0, 1)
                                                                                                 .WithConstraints(ConstraintType.Free, ConstraintType.Free, ConstraintType.Free, ConstraintType.Free, ConstraintType.Free, ConstraintType.Free)
                                                                                                 .Build()
            );


            // L2 is the only link with Absolute coordinates, using 0 and 0.2 where the others use
            // 0 and 1.
            service.AddItemToModel(model, RelConnectsSurfaceEdgeBuilder.Setup().WithName("L2")
                                                                                                  .WithMember2D(model.GetSurface("S8"), 0)
                                                                                                  .WithPosition(Origin.FromStart, CoordinateDefinition.Absolute, 0, 0.2)
                                                                                                  .WithConstraints(ConstraintType.Free,
                                                                                                                   ConstraintType.Free,
                                                                                                                   ConstraintType.Free, ConstraintType.Free,
                                                                                                                   ConstraintType.Free,
                                                                                                                   ConstraintType.Free)
                                                                                                  .Build()
            );

            // L3 repeats L1's Relative 0 to 1 position but passes 2 as the WithMember2D integer.
            service.AddItemToModel(model, RelConnectsSurfaceEdgeBuilder.Setup().WithName("L3")
                                                                                                .WithMember2D(model.GetSurface("S8"), 2)
                                                                                                .WithPosition(Origin.FromStart, CoordinateDefinition.Relative, 0, 1)
                                                                                                .WithConstraints(ConstraintType.Free, ConstraintType.Free, ConstraintType.Free, ConstraintType.Free, ConstraintType.Free, ConstraintType.Free)
                                                                                                .Build()
            );
        }

        /// <summary>
        /// Adds two edge connections, Sle1 on surface S9 and Sle2 on surface S10. Both use
        /// WithEdge(0) and the same position of Relative, FromStart, 0, 1 and false. WithPosition
        /// here takes CoordinateDefinition before Origin, followed by a trailing bool.
        /// </summary>
        private static  void CreateStructuralEdgeConnections( IAnalysisModelService service, AnalysisModel model )
        {

            // Sle1 is Fixed and also gets WithRotationX with ConstraintType.Free and a null second
            // argument, called after WithBoundaryCondition.
            service.AddItemToModel(model, StructuralEdgeConnectionBuilder.Setup().WithName("Sle1")
                                                                                               .WithEdge(0)
                                                                                               .WithMember2D(model.GetSurface("S9"))
                                                                                               .WithPosition(CoordinateDefinition.Relative, Origin.FromStart, 0, 1, false)
                                                                                               .WithBoundaryCondition(BoundaryNodeCondition.Fixed)
                                                                                               .WithRotationX(ConstraintType.Free, null)
                                                                                               .Build()
            );


            // Sle2 differs from Sle1 in its surface and its Free boundary condition, and it has no
            // separate rotation call.
            service.AddItemToModel(model, StructuralEdgeConnectionBuilder.Setup().WithName("Sle2")
                                                                                              .WithEdge(0)
                                                                                              .WithMember2D(model.GetSurface("S10"))
                                                                                              .WithPosition(CoordinateDefinition.Relative, Origin.FromStart, 0, 1, false)
                                                                                              .WithBoundaryCondition(BoundaryNodeCondition.Free)
                                                                                              .Build()
            );
        }

        /// <summary>
        /// Adds one rib, B37, between nodes N76 and N79 on surface S6 with cross-section CS1.
        /// CreateStructuralCurveConnections later looks this rib up by the name "B37", so this
        /// method must add it first.
        /// </summary>
        private static  void CreateStructuralCurveMemberRibs( IAnalysisModelService service, AnalysisModel model )
        {

            // Besides the lookups, the rib gets RibWidth.Width for WithEffectiveWidth,
            // RibShape.TSym for WithPosition, and the numbers 2 and 1.5 for WithWidth.
            service.AddItemToModel(model, StructuralCurveMemberRibBuilder.Setup().WithName("B37")
                                                                                                     .WithNodes(model.GetNodes("N76", "N79"))
                                                                                                     .WithCrossSection(model.GetCrossSection("CS1"))
                                                                                                     .WithSurface(model.GetSurface("S6"))
                                                                                                     .WithEffectiveWidth(RibWidth.Width)
                                                                                                     .WithPosition(RibShape.TSym)
                                                                                                     .WithWidth(2,1.5)
                                                                                                     .Build()
            );
        }

        /// <summary>
        /// Builds two subsoils and attaches them to surface S6 through two surface connections. SS1
        /// uses gravel with no region, while SS2 uses sand and also passes region R3. The subsoils
        /// are never passed to AddItemToModel themselves; they reach the model only as arguments of
        /// WithSubsoil.
        /// </summary>
        private static  void CreateStructuralSurfaceConnections( IAnalysisModelService service, AnalysisModel model )
        {
            // Values are UnitsNet quantities. C1X, C1Y and the stiffness are SpecificWeight in
            // meganewtons per cubic meter (120, 100 and 160 for gravel), and C2X and C2Y are
            // ForcePerLength in meganewtons per meter (120 and 125). C1Z takes a plain string,
            // here "Flexible".
            var gravel = SubsoilBuilder.Setup()
                        .WithName("Gravel")
                        .WithDescription("Very silty / stiff")
                        .WithC1X(SpecificWeight.FromMeganewtonsPerCubicMeter(120))
                        .WithC1Y(SpecificWeight.FromMeganewtonsPerCubicMeter(100))
                        .WithC1Z("Flexible")
                        .WithStiffness(SpecificWeight.FromMeganewtonsPerCubicMeter(160))
                        .WithC2X(ForcePerLength.FromMeganewtonsPerMeter(120))
                        .WithC2Y(ForcePerLength.FromMeganewtonsPerMeter(125))
                        .Build();

            // Same shape as gravel with different values: 100, 90 and 80 MN/m³, 70 and 60 MN/m,
            // and "Linear" for C1Z.
            var sand = SubsoilBuilder.Setup()
                       .WithName("Sand")
                       .WithDescription("wet")
                       .WithC1X(SpecificWeight.FromMeganewtonsPerCubicMeter(100))
                       .WithC1Y(SpecificWeight.FromMeganewtonsPerCubicMeter(90))
                       .WithC1Z("Linear")
                       .WithStiffness(SpecificWeight.FromMeganewtonsPerCubicMeter(80))
                       .WithC2X(ForcePerLength.FromMeganewtonsPerMeter( 70 ))
                       .WithC2Y(ForcePerLength.FromMeganewtonsPerMeter( 60 ))
                       .Build();


            // SS1 uses gravel on S6 and calls no WithRegion.
            service.AddItemToModel(model, StructuralSurfaceConnectionBuilder.Setup().WithName("SS1")
                                                                                                   .WithSurface(model.GetSurface("S6"))
                                                                                                   .WithSubsoil(gravel)
                                                                                                   .Build()
            );

            // SS2 is also on S6 but adds WithRegion with R3 and uses sand instead of gravel.
            service.AddItemToModel(model, StructuralSurfaceConnectionBuilder.Setup().WithName("SS2")
                                                                                                    .WithSurface(model.GetSurface("S6"))
                                                                                                    .WithRegion(model.GetSurfaceRegion("R3"))
                                                                                                    .WithSubsoil(sand)
                                                                                                    .Build()
            );
        }

        /// <summary>
        /// Adds two curve connections, neither given a name. The first sets all six components one
        /// by one. The second, on rib B37, sets only a boundary condition and depends on
        /// CreateStructuralCurveMemberRibs having already added that rib.
        /// </summary>
        private static  void CreateStructuralCurveConnections( IAnalysisModelService service, AnalysisModel model )
        {
            // On beam B4, each of the three translations and three rotations is Rigid with a zero
            // stiffness. Translations take Pressure.Zero and rotations take
            // RotationalStiffnessPerLength.Zero. The position is Absolute, measured FromEnd, with
            // 0.2, 1.5 and a false flag.
            service.AddItemToModel(model, StructuralCurveConnectionBuilder.Setup().WithMember(model.GetBeam("B4"))
                                                                                                .WithTranslationX(ConstraintType.Rigid,Pressure.Zero)
                                                                                                .WithTranslationY(ConstraintType.Rigid, Pressure.Zero).WithTranslationZ(ConstraintType.Rigid, Pressure.Zero)
                                                                                                .WithRotationX(ConstraintType.Rigid,  RotationalStiffnessPerLength.Zero).WithRotationY(ConstraintType.Rigid, RotationalStiffnessPerLength.Zero)
                                                                                                .WithRotationZ(ConstraintType.Rigid, RotationalStiffnessPerLength.Zero)
                                                                                                .WithPosition(CoordinateDefinition.Absolute, Origin.FromEnd, 0.2, 1.5 , false)
                                                                                                .Build()
            );

            // GetRib fetches the rib by the name given to it in CreateStructuralCurveMemberRibs.
            // WithMemberRib is used here where the first connection uses WithMember.
            service.AddItemToModel(model, StructuralCurveConnectionBuilder.Setup().WithMemberRib(model.GetRib("B37"))
                                                                                                .WithBoundaryCondition(BoundaryNodeCondition.Free)
                                                                                                .Build()
            );
        }

        /// <summary>
        /// Adds one unnamed rigid link between nodes N105 and N106; the builder receives only the
        /// node pair.
        /// </summary>
        private static  void CreateRelConnectsRigidLink( IAnalysisModelService service, AnalysisModel model )
        {
            service.AddItemToModel(model, RelConnectsRigidLinkBuilder.Setup().WithNodes(model.GetNodes("N105", "N106"))
                                                                                                       .Build()
            );
        }

        /// <summary>
        /// Adds one unnamed rigid member through AsConnectionBetweenNodeAndEdge, joining node N100
        /// to surface S1v with 1 as the third argument. Unlike the other builders, this one takes
        /// all its settings in a single call before Build.
        /// </summary>
        private static  void CreateRelConnectsRigidMembers( IAnalysisModelService service, AnalysisModel model )
        {
            service.AddItemToModel(model, RelConnectsRigidMemberBuilder.Setup().AsConnectionBetweenNodeAndEdge(model.GetNode("N100"),model.GetSurface("S1v"),1)
                                                                                                    .Build()
            );
        }

        /// <summary>
        /// Adds one proxy element named GS1 that carries material MAT1, fetched from the model; its
        /// builder is given no nodes or geometry.
        /// </summary>
        private static  void CreateStructuralPRoxyElements( IAnalysisModelService service, AnalysisModel model )
        {
            service.AddItemToModel(model, StructuralProxyElementBuilder.Setup().WithMaterial(model.GetMaterial("MAT1"))
                                                                                                 .WithName("GS1")
                                                                                                 .Build());
        }
    }
}
