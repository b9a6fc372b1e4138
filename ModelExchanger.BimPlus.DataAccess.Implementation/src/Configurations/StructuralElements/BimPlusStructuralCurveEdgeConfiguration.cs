/*
 * Maps a BimPlusStructuralCurveEdge within the constructor. It sets its Guid, its type name and
 * its dependence on the two surface member types. It binds its name, node and segment attributes,
 * and relates it to the surface members. The segments are mapped twice: once as the flat
 * SegmentsString attribute, and once as a collection whose nested point connection nodes are each
 * linked by relation.
 */
namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements;

using System;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;

public sealed class BimPlusStructuralCurveEdgeConfiguration
	: BimPlusObjectAbstractConfiguration<BimPlusStructuralCurveEdge>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="BimPlusStructuralCurveEdgeConfiguration"/> class.
	/// </summary>
	public BimPlusStructuralCurveEdgeConfiguration()
	{
		ElementType(new Guid("B620DE7C-452B-40C5-9809-DDC0BCEC077C"));

		Type("StructuralCurveEdge");

		DependsOn(typeof(BimPlusStructuralSurfaceMember), typeof(BimPlusStructuralSurfaceMemberVarying));

		Property(curveEdge => curveEdge.SegmentsString).HasContentAttributeId(MapperConstants.Segments);

		Property(curveEdge => curveEdge.Member2DName).HasContentAttributeId(MapperConstants.Member2D);

		Property(curveEdge => curveEdge.Nodes).HasContentAttributeId(MapperConstants.CurveNodes);

		Property(curveEdge => curveEdge.Member2DVaryingName).HasContentAttributeId(MapperConstants.Member2DVarying);

		Property(curveEdge => curveEdge.ParentId).HasContentAttributeId(MapperConstants.ParentId);
        
        // Unlike the other structural configurations, which use RelConnectsStructuralActivity,
        // this one uses the relation name RelConnectsStructuralMember.
        Property(curveEdge => curveEdge.Member2D).HasRelation("RelConnectsStructuralMember");

		Property(curveEdge => curveEdge.Member2DVarying).HasRelation("RelConnectsStructuralMember");

		// HasRelationForAllCollectionItems is applied to the Nodes of type
		// BimPlusStructuralPointConnection inside each segment. It reuses the relation name given
		// to the two member properties.
		Collection(curveEdge => curveEdge.Segments)
			.Collection<BimPlusStructuralPointConnection>(curves => curves.Nodes)
			.HasRelationForAllCollectionItems("RelConnectsStructuralMember");
	}
}
