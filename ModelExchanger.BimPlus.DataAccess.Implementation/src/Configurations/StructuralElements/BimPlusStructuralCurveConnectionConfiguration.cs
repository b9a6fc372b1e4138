/*
 * Maps a BimPlusStructuralCurveConnection through calls made in the constructor to the
 * BimPlusObjectAbstractConfiguration base. It sets a fixed element-type Guid and the type name,
 * and depends on the curve member and curve member rib types. It binds each property to a content
 * attribute id from MapperConstants and links the two reference members by relation. Unlike the
 * surface-edge hinge configuration, none of its rotation or translation types carry an obsolete
 * attribute id.
 */
namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements;

using System;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.AnalysisDataModel.Enums;

public sealed class BimPlusStructuralCurveConnectionConfiguration
	: BimPlusObjectAbstractConfiguration<BimPlusStructuralCurveConnection>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="BimPlusStructuralCurveConnectionConfiguration"/> class.
	/// </summary>
	public BimPlusStructuralCurveConnectionConfiguration()
	{
		ElementType(new Guid("b0d89916-631f-477d-a2fd-632ef70ac264"));

		Type("StructuralCurveConnection");

		// These two dependencies match the ReferenceMember and ReferenceMemberRib relation
		// properties at the end of the constructor.
		DependsOn(typeof(BimPlusStructuralCurveMember), typeof(BimPlusStructuralCurveMemberRib));

		// The member and rib names are stored as plain attributes, separate from the related
		// objects bound at the end.
		Property(support => support.ReferenceMemberName).HasContentAttributeId(MapperConstants.Member);

		Property(support => support.ReferenceMemberRibName).HasContentAttributeId(MapperConstants.MemberRib);

		Property(support => support.CoordinateSystem).HasContentAttributeId(MapperConstants.CoordinateSystem);

		Property(support => support.CoordinateDefinition).HasContentAttributeId(MapperConstants.CoordinateDefinition);

		Property(support => support.EndPointRelative).HasContentAttributeId(MapperConstants.EndPointRelative);

		Property(support => support.EndPointAbsolute).HasContentAttributeId(MapperConstants.EndPointAbsolute);

		Property(support => support.Origin).HasContentAttributeId(MapperConstants.Origin);

		Property(support => support.StartPointRelative).HasContentAttributeId(MapperConstants.StartPointRelative);

		Property(support => support.StartPointAbsolute).HasContentAttributeId(MapperConstants.StartPointAbsolute);

		// The rotational stiffnesses use the per-length ids, and the translation stiffnesses use
		// the pressure ids, as in the surface-edge configuration.
		Property(support => support.RotationXStiffness)
			.HasContentAttributeId(MapperConstants.RotationXStiffnessRotationalStiffnessPerLength);

		Property(support => support.RotationYStiffness)
			.HasContentAttributeId(MapperConstants.RotationYStiffnessRotationalStiffnessPerLength);

		Property(support => support.RotationZStiffness)
			.HasContentAttributeId(MapperConstants.RotationZStiffnessRotationalStiffnessPerLength);

		Property(support => support.RotationXType).HasContentAttributeId(MapperConstants.RotationXType);

		Property(support => support.RotationYType).HasContentAttributeId(MapperConstants.RotationYType);

		Property(support => support.RotationZType).HasContentAttributeId(MapperConstants.RotationZType);

		// The model property Type is bound to the boundary node condition type attribute. It is
		// not the type name passed to Type() above.
		Property(support => support.Type).HasContentAttributeId(MapperConstants.BoundaryNodeConditionType);

		Property(support => support.TranslationXStiffness).HasContentAttributeId(MapperConstants.TranslationXStiffnessPressure);

		Property(support => support.TranslationYStiffness).HasContentAttributeId(MapperConstants.TranslationYStiffnessPressure);

		Property(support => support.TranslationZStiffness).HasContentAttributeId(MapperConstants.TranslationZStiffnessPressure);

		Property(support => support.TranslationXType).HasContentAttributeId(MapperConstants.TranslationXType);

		Property(support => support.TranslationYType).HasContentAttributeId(MapperConstants.TranslationYType);

		Property(support => support.TranslationZType).HasContentAttributeId(MapperConstants.TranslationZType);

		Property(support => support.ParentId).HasContentAttributeId(MapperConstants.ParentId);

		// Both reference relations share the name RelConnectsStructuralActivity.
		Property(x => x.ReferenceMember).HasRelation("RelConnectsStructuralActivity");

		Property(x => x.ReferenceMemberRib).HasRelation("RelConnectsStructuralActivity");
	}
}
