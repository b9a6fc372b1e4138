/*
 * Builds the surface-related part of a sample house analysis model and adds it through the model
 * service. Four steps do this: plain and curved surface members, openings cut into some of those
 * surfaces, regions laid on one surface, and one surface with varying thickness. Each element uses
 * fluent builders that look up materials, nodes and surfaces in the model by name. This means the
 * referenced materials and nodes must already be in the model. Openings look up their host
 * surfaces, including "S1v" from CreateSurfacesVarying, so those surfaces need to be added before
 * CreateSurfaceOpenings runs.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Integration
{
    public static partial class HouseBuilder
    {
        /// <summary>
        /// Adds ten surface members, S1 to S10, all made of "MAT1" and all given the same colour
        /// string. Most are defined by a corner-node list. S5 is instead defined by an explicit
        /// loop of curves.
        /// </summary>
        private static void CreateSurfaces(IAnalysisModelService service,  AnalysisModel model)
        {
            // Most surfaces use the same local axis adjustment: X taken from the vector (1 m, 0,
            // 0). Only S8 and S10 depart from this pattern.
            service.AddItemToModel(model, StructuralSurfaceMemberBuilder.Setup()
			   .WithName("S1")
			   .WithMaterial(model.GetMaterial("MAT1"))
			   .WithNodes(model.GetNodes("N1", "N2", "N3", "N4"))
			   .WithColor("#FFFFFF00")
			   .WithLCSAdjustment(Member2DLCSType.XByVector, Length.FromMeters(1), Length.Zero, Length.Zero)
               .Build());
			
			service.AddItemToModel(model, StructuralSurfaceMemberBuilder.Setup()
			   .WithName("S2")
			   .WithMaterial(model.GetMaterial("MAT1"))
			   .WithNodes(model.GetNodes("N6", "N7", "N5", "N8"))
			   .WithColor("#FFFFFF00")
			   .WithLCSAdjustment(Member2DLCSType.XByVector, Length.FromMeters(1), Length.Zero, Length.Zero)
               .Build());
			
			// S3 and S4 pass three nodes, so they are triangles. S3 shares the N4–N3 edge with S1,
			// and S4 shares the N8–N5 edge with S2.
			service.AddItemToModel(model, StructuralSurfaceMemberBuilder.Setup()
			   .WithName("S3")
			   .WithMaterial(model.GetMaterial("MAT1"))
			   .WithNodes(model.GetNodes("N4", "N3", "N9"))
			   .WithColor("#FFFFFF00")
			   .WithLCSAdjustment(Member2DLCSType.XByVector, Length.FromMeters(1), Length.Zero, Length.Zero)
               .Build());
			
			service.AddItemToModel(model, StructuralSurfaceMemberBuilder.Setup()
			   .WithName("S4")
			   .WithMaterial(model.GetMaterial("MAT1"))
			   .WithNodes(model.GetNodes("N8", "N5", "N10"))
			   .WithColor("#FFFFFF00")
			   .WithLCSAdjustment(Member2DLCSType.XByVector, Length.FromMeters(1), Length.Zero, Length.Zero)
               .Build());
			
			// The boundary is given as four curves, each starting at the node where the previous
			// one ends: N4→N3, N3→N5, an arc from N5 through N91 to N8, then N8→N4. This closes
			// the outline, with one curved edge.
			service.AddItemToModel(model, StructuralSurfaceMemberBuilder.Setup()
			   .WithName("S5")
			   .WithMaterial(model.GetMaterial("MAT1"))
			   .WithCurves(CurveBuilder<StructuralPointConnection>.Setup()
					.WithNodes(CurveGeometricalShape.Line, model.GetNodes("N4", "N3"))
					.Build(),
					CurveBuilder<StructuralPointConnection>.Setup()
					.WithNodes(CurveGeometricalShape.Line, model.GetNodes("N3", "N5"))
					.Build(),
					CurveBuilder<StructuralPointConnection>.Setup()
					.WithNodes(CurveGeometricalShape.Arc3P, model.GetNodes("N5", "N91", "N8"))
					.Build(),
					CurveBuilder<StructuralPointConnection>.Setup()
					.WithNodes(CurveGeometricalShape.Line, model.GetNodes("N8", "N4"))
					.Build())
			   .WithColor("#FFFFFF00")
			   .WithLCSAdjustment(Member2DLCSType.XByVector, Length.FromMeters(1), Length.Zero, Length.Zero)
               .Build());
			
			// S6 is the only surface in this method with an explicit thickness, 250 mm. It is also
			// the host for all four regions in CreateSurfaceRegions.
			service.AddItemToModel(model, StructuralSurfaceMemberBuilder.Setup()
			   .WithName("S6")
			   .WithMaterial(model.GetMaterial("MAT1"))
			   .WithNodes(model.GetNodes("N1", "N2", "N7", "N6"))
			   .WithColor("#FFFFFF00")
			   .WithLCSAdjustment(Member2DLCSType.XByVector, Length.FromMeters(1), Length.Zero, Length.Zero)
			   .WithThickness(Length.FromMillimeters(250))
               .Build());
			
			service.AddItemToModel(model, StructuralSurfaceMemberBuilder.Setup()
			   .WithName("S7")
			   .WithMaterial(model.GetMaterial("MAT1"))
			   .WithNodes(model.GetNodes("N6", "N1", "N4", "N8"))
			   .WithColor("#FFFFFF00")
			   .WithLCSAdjustment(Member2DLCSType.XByVector, Length.FromMeters(1), Length.Zero, Length.Zero)
               .Build());
			
			// Here the local X vector is (-4 m, 1 m, 0 m) instead of the shared (1 m, 0, 0). This
			// gives S8 a different in-plane axis direction from the other surfaces.
			service.AddItemToModel(model, StructuralSurfaceMemberBuilder.Setup()
			   .WithName("S8")
			   .WithMaterial(model.GetMaterial("MAT1"))
			   .WithNodes(model.GetNodes("N60", "N61", "N3", "N4"))
			   .WithColor("#FFFFFF00")
			   .WithLCSAdjustment(Member2DLCSType.XByVector, -Length.FromMeters(4), Length.FromMeters(1), Length.FromMeters(0))
               .Build());
			
			service.AddItemToModel(model, StructuralSurfaceMemberBuilder.Setup()
			   .WithName("S9")
			   .WithMaterial(model.GetMaterial("MAT1"))
			   .WithNodes(model.GetNodes("N1", "N62", "N60", "N4"))
			   .WithColor("#FFFFFF00")
			   .WithLCSAdjustment(Member2DLCSType.XByVector, Length.FromMeters(1), Length.Zero, Length.Zero)
               .Build());
			
			// Uses the same X vector as most surfaces, but passes an extra 45° angle to the LCS
			// adjustment.
			service.AddItemToModel(model, StructuralSurfaceMemberBuilder.Setup()
			   .WithName("S10")
			   .WithMaterial(model.GetMaterial("MAT1"))
			   .WithNodes(model.GetNodes("N62", "N63", "N64", "N60"))
			   .WithColor("#FFFFFF00")
			   .WithLCSAdjustment(Member2DLCSType.XByVector, Length.FromMeters(1), Length.Zero, Length.Zero, Angle.FromDegrees(45))
               .Build());
		}

		/// <summary>
		/// Adds seven openings, each tied to a host surface that is fetched by name with
		/// GetSurface. S7 hosts three openings, S1 and S3 host one each, and S1v hosts two.
		/// </summary>
		private static void CreateSurfaceOpenings(IAnalysisModelService service,  AnalysisModel model)
		{
			service.AddItemToModel(model, StructuralSurfaceMemberOpeningBuilder.Setup()
			   .WithName("O1")
			   .WithMember2D(model.GetSurface("S7"))
			   .WithNodes(model.GetNodes("N48", "N49", "N50", "N51"))
               .Build());

			// O2's outline is an explicit curve loop instead of a node list. An arc runs from N52
			// through N93 to N53, and three lines lead back to N52, closing the shape.
			service.AddItemToModel(model, StructuralSurfaceMemberOpeningBuilder.Setup()
			   .WithName("O2")
			   .WithMember2D(model.GetSurface("S7"))
			   .WithCurves(new[] { CurveBuilder<StructuralPointConnection>.Setup()
					.WithNodes(CurveGeometricalShape.Arc3P, model.GetNodes("N52", "N93", "N53"))
					.Build(),
				   CurveBuilder<StructuralPointConnection>.Setup()
				   	.WithNodes(CurveGeometricalShape.Line, model.GetNodes("N53", "N54"))
				   	.Build(),
				   CurveBuilder<StructuralPointConnection>.Setup()
				   	.WithNodes(CurveGeometricalShape.Line, model.GetNodes("N54", "N55"))
				   	.Build(),
				   CurveBuilder<StructuralPointConnection>.Setup()
				   	.WithNodes(CurveGeometricalShape.Line, model.GetNodes("N55", "N52"))
				   	.Build() })
               .Build());
			
			service.AddItemToModel(model, StructuralSurfaceMemberOpeningBuilder.Setup()
			   .WithName("O3")
			   .WithMember2D(model.GetSurface("S7"))
			   .WithNodes(model.GetNodes("N56", "N57", "N58", "N59"))
               .Build());
			
			service.AddItemToModel(model, StructuralSurfaceMemberOpeningBuilder.Setup()
			   .WithName("O4")
			   .WithMember2D(model.GetSurface("S1"))
			   .WithNodes(model.GetNodes("N66", "N67", "N68", "N69"))
               .Build());
			
			service.AddItemToModel(model, StructuralSurfaceMemberOpeningBuilder.Setup()
			   .WithName("O5")
			   .WithMember2D(model.GetSurface("S3"))
			   .WithNodes(model.GetNodes("N70", "N71", "N72", "N73"))
               .Build());
			
			// O6 and O7 sit on S1v, which is created in CreateSurfacesVarying rather than in
			// CreateSurfaces. The lookup relies on that method having been run first.
			service.AddItemToModel(model, StructuralSurfaceMemberOpeningBuilder.Setup()
			   .WithName("O6")
			   .WithMember2D(model.GetSurface("S1v"))
			   .WithNodes(model.GetNodes("N99", "N100", "N101", "N102"))
               .Build());
			
			service.AddItemToModel(model, StructuralSurfaceMemberOpeningBuilder.Setup()
			   .WithName("O7")
			   .WithMember2D(model.GetSurface("S1v"))
			   .WithNodes(model.GetNodes("N103", "N104", "N105", "N106"))
               .Build());
		}

		/// <summary>
		/// Adds four regions, R1 to R4, all hosted on S6 and all given material "MAT1". Each is
		/// defined by four corner nodes.
		/// </summary>
		private static void CreateSurfaceRegions(IAnalysisModelService service,  AnalysisModel model)
		{
			service.AddItemToModel(model, StructuralSurfaceMemberRegionBuilder.Setup()
			   .WithName("R1")
			   .WithMaterial(model.GetMaterial("MAT1"))
			   .WithMember2D(model.GetSurface("S6"))
			   .WithNodes(model.GetNodes("N74", "N75", "N76", "N77"))
               .Build());
			
			service.AddItemToModel(model, StructuralSurfaceMemberRegionBuilder.Setup()
			   .WithName("R2")
			   .WithMaterial(model.GetMaterial("MAT1"))
			   .WithMember2D(model.GetSurface("S6"))
			   .WithNodes(model.GetNodes("N78", "N79", "N80", "N81"))
               .Build());
			
			// R3 and R4 reuse the S6 corner pairs N6–N7 and N1–N2 as one of their edges. The other
			// two corners of each region are new nodes.
			service.AddItemToModel(model, StructuralSurfaceMemberRegionBuilder.Setup()
			   .WithName("R3")
			   .WithMaterial(model.GetMaterial("MAT1"))
			   .WithMember2D(model.GetSurface("S6"))
			   .WithNodes(model.GetNodes("N6", "N7", "N82", "N83"))
               .Build());
			
			service.AddItemToModel(model, StructuralSurfaceMemberRegionBuilder.Setup()
			   .WithName("R4")
			   .WithMaterial(model.GetMaterial("MAT1"))
			   .WithMember2D(model.GetSurface("S6"))
			   .WithNodes(model.GetNodes("N1", "N2", "N86", "N85"))
               .Build());
		}

		/// <summary>
		/// Creates the single surface S1v. Its thickness is not one value but varies across the
		/// surface, given by values at chosen nodes.
		/// </summary>
		private static void CreateSurfacesVarying(IAnalysisModelService service,  AnalysisModel model)
		{
            // The outline runs N3, N95, N96, N5. N3 is shared with S1 and S3, and N5 is shared
            // with S2 and S4.
            var nodes = model.GetNodes("N3", "N95", "N96", "N5");
            // Gives three value–node pairs: 300 at N3, 300 at N5 and 150 at N95. The corner N96 is
            // part of the outline but gets no thickness value here.
            var thickness = MemberThicknessBuilder<StructuralPointConnection>.Setup()
						.WithThickness(300, model.GetNode("N3"), 300, model.GetNode("N5"), 150, model.GetNode("N95")).Build();

            // Unlike the surfaces in CreateSurfaces, S1v gets no LCS adjustment call. Its
            // thickness is the object built above instead of a single Length.
            service.AddItemToModel(model, StructuralSurfaceMemberBuilder.Setup()
               .WithName("S1v")
               .WithMaterial(model.GetMaterial("MAT1"))
               .WithNodes(nodes)
			   .WithThickness(thickness)
			   .WithColor("#FFFFFF00")
               .Build());
		}
	}
}
