/*
 * Fills an analysis model with a fixed set of beam members, as one part of a partial static class.
 * A single private method builds each member with the fluent curve-member builder. For each member
 * it looks up the cross section, the end nodes and, for one member, an arbitrary definition by
 * name from the same model, then hands the built member to the service to add to that model.
 * Because these lookups read from the model, the named cross sections, nodes and definition need
 * to be in it before the method runs. Members are added one at a time in the order written, and
 * many share nodes, so they meet in the model's topology.
 */
using UnitsNet;

using ModelExchanger.AnalysisDataModel.Contracts;

using GarveNor.DataBuilders;
using GarveNor.FluentValidation;

using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;


namespace ModelExchanger.AnalysisDataModel.DataBuilders.Integration
{
    public static partial class HouseBuilder
    {
        // STUCTURAL CURVE MEMBERS
        private static void CreateBeams(IAnalysisModelService service, AnalysisModel model)
        {
            // These are the beams which start in level 1 and ends in level 1
            StructuralCurveMember B1 = StructuralCurveMemberBuilder.Setup()
                 .WithName("B1")
                 .WithCrossSection(model.GetCrossSection("CS1"))
                 .WithNodes(model.GetNodes(new string[] { "N11", "N12" }))
                 .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.VectorY) { X = Length.FromMeters(0), Y = Length.FromMeters(1), Z = Length.FromMeters(0) })
                 .WithColor("#FF00E400")
                 .WithArbitraryDefinition(model.GetArbitraryDefinition("AD1"))
                 .Build();
            // B1 is the only member here that takes an arbitrary definition (AD1), and it is
            // complete when it is added. Its LCS vector has X 0 m, Y 1 m and Z 0 m.
            service.AddItemToModel(model, B1);

            // B2 repeats B1's Y-vector LCS and adds a 45 degree rotation. It differs from B1 in
            // cross section CS12, its node pair, that rotation and the absence of an arbitrary
            // definition.
            StructuralCurveMember B2 = StructuralCurveMemberBuilder.Setup()
                 .WithName("B2")
                 .WithCrossSection(model.GetCrossSection("CS12"))
                 .WithNodes(model.GetNodes(new string[] { "N13", "N14" }))
                 .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.VectorY) { X = Length.FromMeters(0), Y = Length.FromMeters(1), Z = Length.FromMeters(0), Rotation = Angle.FromDegrees(45) })
                 .WithColor("#FF00E400")
                 .Build();
            service.AddItemToModel(model, B2);

            // B3 and B4 form a pair with the unrotated Y-vector LCS and the same color string, but
            // each has its own cross section (CS23 and CS27) and its own node pair.
            StructuralCurveMember B3 = StructuralCurveMemberBuilder.Setup()
                .WithName("B3")
                .WithCrossSection(model.GetCrossSection("CS23"))
                .WithNodes(model.GetNodes(new string[] { "N15", "N17" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.VectorY) { X = Length.FromMeters(0), Y = Length.FromMeters(1), Z = Length.FromMeters(0) })
                .WithColor("#FF808080")
                .Build();
            // Each member is built and then added at once rather than collected first. So if any
            // lookup or Build call throws, the method stops with the earlier members already in
            // the model.
            service.AddItemToModel(model, B3);

            StructuralCurveMember B4 = StructuralCurveMemberBuilder.Setup()
                .WithName("B4")
                .WithCrossSection(model.GetCrossSection("CS27"))
                .WithNodes(model.GetNodes(new string[] { "N16", "N18" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.VectorY) { X = Length.FromMeters(0), Y = Length.FromMeters(1), Z = Length.FromMeters(0) })
                .WithColor("#FF808080")
                .Build();
            // N17 and N18, the end nodes of B3 and B4, are reused by B30 and B28 further down, so
            // those later members connect to these through shared nodes.
            service.AddItemToModel(model, B4);

            // B5 to B7 all use cross section CS28, the Default LCS type with no vector or
            // rotation, and one color string. Their node pairs run N9 to N12, N12 to N14 and N14
            // to N10, so they form a chain through the shared nodes N12 and N14.
            StructuralCurveMember B5 = StructuralCurveMemberBuilder.Setup()
                .WithName("B5")
                .WithCrossSection(model.GetCrossSection("CS28"))
                .WithNodes(model.GetNodes(new string[] { "N9", "N12" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFFFF00")
                .Build();
            service.AddItemToModel(model, B5);

            // N12 is also B1's end node, and B28 and B29 start from it too, so five members in
            // this method meet at N12: B1, B5, B6, B28 and B29.
            StructuralCurveMember B6 = StructuralCurveMemberBuilder.Setup()
                .WithName("B6")
                .WithCrossSection(model.GetCrossSection("CS28"))
                .WithNodes(model.GetNodes(new string[] { "N12", "N14" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFFFF00")
                .Build();
            service.AddItemToModel(model, B6);

            // N14 likewise joins five members: B2, B6, B7, B30 and B31.
            StructuralCurveMember B7 = StructuralCurveMemberBuilder.Setup()
                .WithName("B7")
                .WithCrossSection(model.GetCrossSection("CS28"))
                .WithNodes(model.GetNodes(new string[] { "N14", "N10" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFFFF00")
                .Build();
            // N10, the last node of the chain, is also the first vertex of B36's polyline, so B36
            // continues from the end of B7.
            service.AddItemToModel(model, B7);

            // Level 2

            StructuralCurveMember B10 = StructuralCurveMemberBuilder.Setup()
                .WithName("B10")
                .WithCrossSection(model.GetCrossSection("CS2"))
                .WithNodes(model.GetNodes(new string[] { "N21", "N22" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default) { Rotation = Angle.FromDegrees(45) })
                .WithColor("#FFFF00FF")
                .Build();
            // B10 to B14 keep the Default LCS type but each sets its own rotation: 45, 125, 360,
            // 45 and 33 degrees. B15 and all later members leave the rotation unset.
            service.AddItemToModel(model, B10);

            StructuralCurveMember B11 = StructuralCurveMemberBuilder.Setup()
                .WithName("B11")
                .WithCrossSection(model.GetCrossSection("CS3"))
                .WithNodes(model.GetNodes(new string[] { "N23", "N24" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default) { Rotation = Angle.FromDegrees(125) })
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B11);

            // A 360 degree rotation is a full turn, so B12 ends up geometrically oriented as an
            // unrotated member would be. The stored angle is still 360 degrees, not 0.
            StructuralCurveMember B12 = StructuralCurveMemberBuilder.Setup()
                .WithName("B12")
                .WithCrossSection(model.GetCrossSection("CS4"))
                .WithNodes(model.GetNodes(new string[] { "N25", "N26" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default) { Rotation = Angle.FromDegrees(360) })
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B12);

            // B13 starts at N25 like B12, so the two share that node. B11 and B14 likewise share
            // N23, and B10 and B15 share N21.
            StructuralCurveMember B13 = StructuralCurveMemberBuilder.Setup()
                .WithName("B13")
                .WithCrossSection(model.GetCrossSection("CS5"))
                .WithNodes(model.GetNodes(new string[] { "N25", "N27" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default) { Rotation = Angle.FromDegrees(45) })
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B13);

            StructuralCurveMember B14 = StructuralCurveMemberBuilder.Setup()
                .WithName("B14")
                .WithCrossSection(model.GetCrossSection("CS6"))
                .WithNodes(model.GetNodes(new string[] { "N23", "N28" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default) { Rotation = Angle.FromDegrees(33) })
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B14);

            // From B15 through B31, every member uses the Default LCS type with no rotation and
            // the same color string. Each has a distinct cross section from CS7 to CS25, skipping
            // CS12 and CS23, which B2 and B3 already use.
            StructuralCurveMember B15 = StructuralCurveMemberBuilder.Setup()
                .WithName("B15")
                .WithCrossSection(model.GetCrossSection("CS7"))
                .WithNodes(model.GetNodes(new string[] { "N21", "N29" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B15);

            // B16 and B21 share N30, B17 and B20 share N32, and B18 and B19 share N34, so each of
            // those pairs meets at a common start node.
            StructuralCurveMember B16 = StructuralCurveMemberBuilder.Setup()
                .WithName("B16")
                .WithCrossSection(model.GetCrossSection("CS8"))
                .WithNodes(model.GetNodes(new string[] { "N30", "N31" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B16);

            StructuralCurveMember B17 = StructuralCurveMemberBuilder.Setup()
                .WithName("B17")
                .WithCrossSection(model.GetCrossSection("CS9"))
                .WithNodes(model.GetNodes(new string[] { "N32", "N33" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B17);

            StructuralCurveMember B18 = StructuralCurveMemberBuilder.Setup()
                .WithName("B18")
                .WithCrossSection(model.GetCrossSection("CS10"))
                .WithNodes(model.GetNodes(new string[] { "N34", "N35" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B18);

            StructuralCurveMember B19 = StructuralCurveMemberBuilder.Setup()
                .WithName("B19")
                .WithCrossSection(model.GetCrossSection("CS11"))
                .WithNodes(model.GetNodes(new string[] { "N34", "N36" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B19);

            StructuralCurveMember B20 = StructuralCurveMemberBuilder.Setup()
                .WithName("B20")
                .WithCrossSection(model.GetCrossSection("CS13"))
                .WithNodes(model.GetNodes(new string[] { "N32", "N37" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B20);

            StructuralCurveMember B21 = StructuralCurveMemberBuilder.Setup()
                .WithName("B21")
                .WithCrossSection(model.GetCrossSection("CS14"))
                .WithNodes(model.GetNodes(new string[] { "N30", "N38" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B21);

            // Three more pairs share their first node in the same way: B22 and B27 at N39, B23 and
            // B26 at N41, and B24 and B25 at N43.
            StructuralCurveMember B22 = StructuralCurveMemberBuilder.Setup()
                .WithName("B22")
                .WithCrossSection(model.GetCrossSection("CS15"))
                .WithNodes(model.GetNodes(new string[] { "N39", "N40" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B22);

            StructuralCurveMember B23 = StructuralCurveMemberBuilder.Setup()
                .WithName("B23")
                .WithCrossSection(model.GetCrossSection("CS16"))
                .WithNodes(model.GetNodes(new string[] { "N41", "N42" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B23);

            StructuralCurveMember B24 = StructuralCurveMemberBuilder.Setup()
                .WithName("B24")
                .WithCrossSection(model.GetCrossSection("CS17"))
                .WithNodes(model.GetNodes(new string[] { "N43", "N44" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B24);

            StructuralCurveMember B25 = StructuralCurveMemberBuilder.Setup()
                .WithName("B25")
                .WithCrossSection(model.GetCrossSection("CS18"))
                .WithNodes(model.GetNodes(new string[] { "N43", "N45" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B25);

            StructuralCurveMember B26 = StructuralCurveMemberBuilder.Setup()
                .WithName("B26")
                .WithCrossSection(model.GetCrossSection("CS19"))
                .WithNodes(model.GetNodes(new string[] { "N41", "N46" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B26);

            StructuralCurveMember B27 = StructuralCurveMemberBuilder.Setup()
                .WithName("B27")
                .WithCrossSection(model.GetCrossSection("CS20"))
                .WithNodes(model.GetNodes(new string[] { "N39", "N47" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B27);

            // B28 to B31 sit below the level 2 comment, yet they start at N12 or N14 from the
            // first group and end at N18, N19, N17 and N20. This ties them into the members built
            // at the top of the method.
            StructuralCurveMember B28 = StructuralCurveMemberBuilder.Setup()
                .WithName("B28")
                .WithCrossSection(model.GetCrossSection("CS21"))
                .WithNodes(model.GetNodes(new string[] { "N12", "N18" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B28);

            StructuralCurveMember B29 = StructuralCurveMemberBuilder.Setup()
                .WithName("B29")
                .WithCrossSection(model.GetCrossSection("CS22"))
                .WithNodes(model.GetNodes(new string[] { "N12", "N19" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B29);

            StructuralCurveMember B30 = StructuralCurveMemberBuilder.Setup()
                .WithName("B30")
                .WithCrossSection(model.GetCrossSection("CS24"))
                .WithNodes(model.GetNodes(new string[] { "N14", "N17" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B30);

            StructuralCurveMember B31 = StructuralCurveMemberBuilder.Setup()
                .WithName("B31")
                .WithCrossSection(model.GetCrossSection("CS25"))
                .WithNodes(model.GetNodes(new string[] { "N14", "N20" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B31);

            // Names jump from B31 to B35, as they jumped earlier from B7 to B10. Nothing in this
            // method depends on the names being consecutive. B35 through B38 all use cross section
            // CS26.
            StructuralCurveMember B35 = StructuralCurveMemberBuilder.Setup()
                .WithName("B35")
                .WithCrossSection(model.GetCrossSection("CS26"))
                .WithNodes(model.GetNodes(new string[] { "N65", "N61" }))
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFF00FF")
                .Build();
            service.AddItemToModel(model, B35);

            // B36 is the only member built from an explicit curve instead of a node pair. It is a
            // polyline through N10, N92 and N91 in that order, which gives two straight segments,
            // N10 to N92 and N92 to N91. Reordering the names would change that path.
            StructuralCurveMember B36 = StructuralCurveMemberBuilder.Setup()
                .WithName("B36")
                .WithCrossSection(model.GetCrossSection("CS26"))
                .WithCurves(
                    CurveBuilder<StructuralPointConnection>.Setup().WithNodes(CurveGeometricalShape.Polyline, model.GetNodes(new string[] { "N10", "N92", "N91" })).Build()
                )
                .WithLCSAdjustment(new LCSAdjustment<CurveLCSType>(CurveLCSType.Default))
                .WithColor("#FFFFFF00")
                .Build();
            service.AddItemToModel(model, B36);

            // B37 and B38 set neither an LCS adjustment nor a color, so those properties are left
            // to whatever the builder produces when they are not supplied.
            StructuralCurveMember B37 = StructuralCurveMemberBuilder.Setup()
                .WithName("B37")
                .WithCrossSection(model.GetCrossSection("CS26"))
                .WithNodes(model.GetNodes(new string[] { "N95", "N97" }))
                .Build();
            service.AddItemToModel(model, B37);

            StructuralCurveMember B38 = StructuralCurveMemberBuilder.Setup()
                .WithName("B38")
                .WithCrossSection(model.GetCrossSection("CS26"))
                .WithNodes(model.GetNodes(new string[] { "N96", "N98" }))
                .Build();
            // B38 is the last member added. After this the method returns with every member built
            // above added to the model, in the order written.
            service.AddItemToModel(model, B38);
        }
    }
}
