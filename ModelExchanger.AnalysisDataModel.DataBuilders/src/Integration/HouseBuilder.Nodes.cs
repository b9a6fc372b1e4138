/*
 * Adds a fixed set of 106 named structural point connections to an analysis model, each at literal
 * X, Y, Z coordinates. Each point gets its own Setup, WithName, WithXYZ, Build chain, and the
 * result is handed to the service together with the model passed in. The same service and model
 * are used for every point, and nothing is read back. Names run from N1 to N106 with each used
 * once. They are added in text order of the name up to N9, then N87 to N106 follow in numeric
 * order.
 */
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Integration
{
    public static partial class HouseBuilder
    {
        /// <summary>
        /// Both parameters are passed unchanged to every AddItemToModel call, and the method
        /// returns nothing. Calling it a second time on the same model repeats all 106 additions
        /// with the same names and coordinates.
        /// </summary>
        private static void CreateNodes(IAnalysisModelService service, AnalysisModel model)
        
        {
            // N1 at the origin, together with N2 (5,0,0), N6 (0,12,0) and N7 (5,12,0), marks the
            // corners of a 5 by 12 rectangle at z = 0. N4, N3, N8 and N5 repeat those four corners
            // at z = 3.6.
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N1").WithXYZ(0, 0, 0).Build());
            // Points at x = 2.5 and z = 7.2 lie midway between the x = 0 and x = 5 lines, one for
            // each whole y from 0 to 12. Each such y also has a matching pair at z = 3.6 on x = 0
            // and x = 5. For example, y = 1 gives N29 (0,1,3.6), N21 (2.5,1,7.2) and N22
            // (5,1,3.6), and y = 12 gives N8, N10 and N5.
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N10").WithXYZ(2.5, 12, 7.2).Build());
            // N11 and N13 sit at the middle x of 2.5 on the z = 3.6 level, at y = 4 and y = 8.
            // They lie directly below N12 and N14, which share their x and y at z = 7.2.
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N11").WithXYZ(2.5, 4, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N12").WithXYZ(2.5, 4, 7.2).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N13").WithXYZ(2.5, 8, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N14").WithXYZ(2.5, 8, 7.2).Build());
            // N15 and N16 are ground-level points on the x = 5 line at y = 8 and y = 4. They lie
            // directly under N17 and N18, which have the same x and y at z = 3.6.
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N15").WithXYZ(5, 8, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N16").WithXYZ(5, 4, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N17").WithXYZ(5, 8, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N18").WithXYZ(5, 4, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N19").WithXYZ(0, 4, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N2").WithXYZ(5, 0, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N20").WithXYZ(0, 8, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N21").WithXYZ(2.5, 1, 7.2).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N22").WithXYZ(5, 1, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N23").WithXYZ(2.5, 2, 7.2).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N24").WithXYZ(5, 2, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N25").WithXYZ(2.5, 3, 7.2).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N26").WithXYZ(5, 3, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N27").WithXYZ(0, 3, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N28").WithXYZ(0, 2, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N29").WithXYZ(0, 1, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N3").WithXYZ(5, 0, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N30").WithXYZ(2.5, 5, 7.2).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N31").WithXYZ(5, 5, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N32").WithXYZ(2.5, 6, 7.2).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N33").WithXYZ(5, 6, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N34").WithXYZ(2.5, 7, 7.2).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N35").WithXYZ(5, 7, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N36").WithXYZ(0, 7, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N37").WithXYZ(0, 6, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N38").WithXYZ(0, 5, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N39").WithXYZ(2.5, 9, 7.2).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N4").WithXYZ(0, 0, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N40").WithXYZ(5, 9, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N41").WithXYZ(2.5, 10, 7.2).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N42").WithXYZ(5, 10, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N43").WithXYZ(2.5, 11, 7.2).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N44").WithXYZ(5, 11, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N45").WithXYZ(0, 11, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N46").WithXYZ(0, 10, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N47").WithXYZ(0, 9, 3.6).Build());
            // N48 to N59 form three rectangles in the x = 0 plane, each 2 wide in y and spanning z
            // = 1 to 2.6. They cover y 9 to 11 (N48 to N51), y 5 to 7 (N52 to N55) and y 1 to 3
            // (N56 to N59).
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N48").WithXYZ(0, 11, 2.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N49").WithXYZ(0, 9, 2.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N5").WithXYZ(5, 12, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N50").WithXYZ(0, 9, 1).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N51").WithXYZ(0, 11, 1).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N52").WithXYZ(0, 7, 2.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N53").WithXYZ(0, 5, 2.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N54").WithXYZ(0, 5, 1).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N55").WithXYZ(0, 7, 1).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N56").WithXYZ(0, 3, 2.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N57").WithXYZ(0, 1, 2.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N58").WithXYZ(0, 1, 1).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N59").WithXYZ(0, 3, 1).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N6").WithXYZ(0, 12, 0).Build());
            // N60 to N65 extend the layout to y = -4, with points at x = 0, 2 and 5 on both the z
            // = 0 and z = 3.6 levels. N63 and N64 at x = 2 are stacked vertically, as are the x =
            // 0 and x = 5 pairs.
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N60").WithXYZ(0, -4, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N61").WithXYZ(5, -4, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N62").WithXYZ(0, -4, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N63").WithXYZ(2, -4, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N64").WithXYZ(2, -4, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N65").WithXYZ(5, -4, 0).Build());
            // N66 to N69 outline a rectangle in the y = 0 plane from x = 2.8 to 4 and from z = 0
            // to 2.1, so its bottom edge is on the ground level. N70 to N73 outline a second one
            // from x = 2 to 3 and from z = 3.6 to 5.7.
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N66").WithXYZ(2.8, 0, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N67").WithXYZ(2.8, 0, 2.1).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N68").WithXYZ(4, 0, 2.1).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N69").WithXYZ(4, 0, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N7").WithXYZ(5, 12, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N70").WithXYZ(2, 0, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N71").WithXYZ(2, 0, 5.7).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N72").WithXYZ(3, 0, 5.7).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N73").WithXYZ(3, 0, 3.6).Build());
            // N74 to N81 give two rectangles on the ground level between x = 4 and x = 5, one
            // spanning y 3 to 5 and the other y 7 to 9. Their x = 5 corners lie on the same line
            // as N2 and N7.
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N74").WithXYZ(5, 3, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N75").WithXYZ(4, 3, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N76").WithXYZ(4, 5, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N77").WithXYZ(5, 5, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N78").WithXYZ(5, 7, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N79").WithXYZ(4, 7, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N8").WithXYZ(0, 12, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N80").WithXYZ(4, 9, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N81").WithXYZ(5, 9, 0).Build());
            // N82 and N83 lie at y = 11.5 across the full 0 to 5 width, and N85 and N86 do the
            // same at y = 0.5. Each pair sits 0.5 in from the y = 12 or y = 0 end.
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N82").WithXYZ(5, 11.5, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N83").WithXYZ(0, 11.5, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N84").WithXYZ(5, 12, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N85").WithXYZ(0, 0.5, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N86").WithXYZ(5, 0.5, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N9").WithXYZ(2.5, 0, 7.2).Build());
            // N87, N88, N90 and N94 lie on the z = 3.6 level between y = -4 and y = 0. N88, N90
            // and N89 share x = 4, and N89 sits on the y = 0 line directly above N68 and N69.
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N87").WithXYZ(1, -3, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N88").WithXYZ(4, -3, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N89").WithXYZ(4, 0, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N90").WithXYZ(4, -2.5, 3.6).Build());
            // N91 and N92 form a vertical pair at x = 2.5 and y = 14.5, which is 2.5 beyond the y
            // = 12 end. They run from z = 3.6 to z = 5.
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N91").WithXYZ(2.5, 14.5, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N92").WithXYZ(2.5, 14.5, 5).Build());
            // N93 lies in the x = 0 plane at y = 6, z = 3. That places it above the y 5 to 7
            // rectangle, whose top is at z = 2.6, and below the z = 3.6 level.
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N93").WithXYZ(0, 6, 3).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N94").WithXYZ(0.837, -1.04, 3.6).Build());
            // N95 to N98 repeat the y = 0 and y = 12 corners on an x = 8 line at z = 0 and z =
            // 3.6. This extends the footprint 3 past the x = 5 line.
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N95").WithXYZ(8, 0, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N96").WithXYZ(8, 12, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N97").WithXYZ(8, 0, 0).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N98").WithXYZ(8, 12, 0).Build());
            // N99 to N102 and N103 to N106 outline two 1 by 2 rectangles on the z = 3.6 level
            // between x = 6 and x = 7. One runs from y = 2 to 4 and the other from y = 8 to 10,
            // both between the x = 5 and x = 8 lines.
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N99").WithXYZ(6, 2, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N100").WithXYZ(7, 2, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N101").WithXYZ(7, 4, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N102").WithXYZ(6, 4, 3.6).Build());
            // Each of these rectangles is listed corner by corner around its edge, so consecutive
            // names are adjacent corners. For example, N103 to N106 go (6,8), (7,8), (7,10),
            // (6,10), and N106 closes back to N103 along the x = 6 side.
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N103").WithXYZ(6, 8, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N104").WithXYZ(7, 8, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N105").WithXYZ(7, 10, 3.6).Build());
            service.AddItemToModel(model, StructuralPointConnectionBuilder.Setup().WithName("N106").WithXYZ(6, 10, 3.6).Build());

        }
    }
}
