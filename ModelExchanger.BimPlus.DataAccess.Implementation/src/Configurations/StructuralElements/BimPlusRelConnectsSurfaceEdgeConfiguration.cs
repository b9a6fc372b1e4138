/*
 * Maps a BimPlusRelConnectsSurfaceEdge by calls made in the constructor to the
 * BimPlusObjectAbstractConfiguration base. It sets a fixed element-type Guid and the type name,
 * and names the two surface member types it depends on. It then binds each model property either
 * to a content attribute id from MapperConstants or to a named relation. Each surface member
 * appears twice, once as a name attribute and once as a related object.
 */
namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements;

using System;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.AnalysisDataModel.Enums;

public sealed class BimPlusRelConnectsSurfaceEdgeConfiguration
	: BimPlusObjectAbstractConfiguration<BimPlusRelConnectsSurfaceEdge>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="BimPlusRelConnectsSurfaceEdgeConfiguration"/> class.
	/// </summary>
	public BimPlusRelConnectsSurfaceEdgeConfiguration()
	{
		// The Guid is a fixed literal, so every instance of this configuration reports the same
		// element type.
		ElementType(new Guid("7AADEEAE-B285-47C6-B32D-E2265EA84AE2"));

		Type("RelConnectsSurfaceEdge");

		// The two types listed here match the two member properties, Member2D and Member2DVarying,
		// that are bound to relations at the end of the constructor.
		DependsOn(typeof(BimPlusStructuralSurfaceMember), typeof(BimPlusStructuralSurfaceMemberVarying));

		Property(hinge => hinge.Member2DName).HasContentAttributeId(MapperConstants.Member2D);

		Property(hing => hing.Member2DVaryingName).HasContentAttributeId(MapperConstants.Member2DVarying);

		Property(hinge => hinge.CoordinateDefinition).HasContentAttributeId(MapperConstants.CoordinateDefinition);

		Property(hinge => hinge.Edge).HasContentAttributeId(MapperConstants.Edge);

		Property(hinge => hinge.EndPointAbsolute).HasContentAttributeId(MapperConstants.EndPointAbsolute);

		Property(hinge => hinge.EndPointRelative).HasContentAttributeId(MapperConstants.EndPointRelative);

		Property(hinge => hinge.Origin).HasContentAttributeId(MapperConstants.Origin);

		Property(hinge => hinge.StartPointAbsolute).HasContentAttributeId(MapperConstants.StartPointAbsolute);

		Property(hinge => hinge.StartPointRelative).HasContentAttributeId(MapperConstants.StartPointRelative);

		// Each of the three rotation types and the three translation types gets a current
		// attribute id plus an older hinge-specific id through HasObsoleteContentAttributeId. The
		// stiffness properties get only the current id.
		Property(hinge => hinge.RotationXType)
			.HasContentAttributeId(MapperConstants.RotationXType)
			.HasObsoleteContentAttributeId(MapperConstants.RotationXTypeHinge);

		Property(hinge => hinge.RotationYType)
			.HasContentAttributeId(MapperConstants.RotationYType)
			.HasObsoleteContentAttributeId(MapperConstants.RotationYTypeHinge);

		Property(hinge => hinge.RotationZType)
			.HasContentAttributeId(MapperConstants.RotationZType)
			.HasObsoleteContentAttributeId(MapperConstants.RotationZTypeHinge);

		// Rotational stiffnesses use the per-length rotational stiffness ids, while the
		// translation stiffnesses further down use the pressure ids.
		Property(hinge => hinge.RotationXStiffness).HasContentAttributeId(MapperConstants.RotationXStiffnessRotationalStiffnessPerLength);

		Property(hinge => hinge.RotationYStiffness).HasContentAttributeId(MapperConstants.RotationYStiffnessRotationalStiffnessPerLength);

		Property(hinge => hinge.RotationZStiffness).HasContentAttributeId(MapperConstants.RotationZStiffnessRotationalStiffnessPerLength);

		Property(hinge => hinge.TranslationXType)
			.HasContentAttributeId(MapperConstants.TranslationXType)
			.HasObsoleteContentAttributeId(MapperConstants.TranslationXTypeHinge);

		Property(hinge => hinge.TranslationYType)
			.HasContentAttributeId(MapperConstants.TranslationYType)
			.HasObsoleteContentAttributeId(MapperConstants.TranslationYTypeHinge);

		Property(hinge => hinge.TranslationZType)
			.HasContentAttributeId(MapperConstants.TranslationZType)
			.HasObsoleteContentAttributeId(MapperConstants.TranslationZTypeHinge);

		Property(hinge => hinge.TranslationXStiffness).HasContentAttributeId(MapperConstants.TranslationXStiffnessPressure);

		Property(hinge => hinge.TranslationYStiffness).HasContentAttributeId(MapperConstants.TranslationYStiffnessPressure);

		Property(hinge => hinge.TranslationZStiffness).HasContentAttributeId(MapperConstants.TranslationZStiffnessPressure);

		Property(hinge => hinge.ParentId).HasContentAttributeId(MapperConstants.ParentId);

		// Both member relations use the relation name RelConnectsStructuralActivity, the same name
		// the curve connection configuration uses for its members. The Member2DName and
		// Member2DVaryingName attributes above are mapped on their own, apart from these
		// relations.
		Property(hinge => hinge.Member2D).HasRelation("RelConnectsStructuralActivity");

		Property(hing => hing.Member2DVarying).HasRelation("RelConnectsStructuralActivity");
	}
}
