/*
 * Maps a rigid link connection object to its stored form: an element type Guid, a type string, a
 * dependency on structural point connections, and one content attribute per property, all set in
 * the constructor. The constraint properties reuse the shared unit-suffixed constants that the
 * structural member configuration also uses. Only the three rotation types also carry an obsolete
 * attribute id. Translation types, stiffnesses and resistances have one id each.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class BimPlusRelConnectsRigidLinkConfiguration : BimPlusObjectAbstractConfiguration<BimPlusRelConnectsRigidLink>
    {
        public BimPlusRelConnectsRigidLinkConfiguration()
        {
            ElementType(new Guid("5a570b92-1dc4-48e3-8435-e7d9f1dc8ec7"));
            Type("RelConnectsRigidLink");

            // This configuration depends on point connections, while the rigid cross and
            // structural member configurations depend on curve members.
            DependsOn(typeof(BimPlusStructuralPointConnection));

            // item.Type is the model's boundary node condition property, not the
            // Type("RelConnectsRigidLink") string set above, even though both use the name Type in
            // this constructor.
            Property(item => item.Type)
                .HasContentAttributeId(MapperConstants.BoundaryNodeConditionType);

            Property(item => item.HingesPosition)
                .HasContentAttributeId(MapperConstants.HingesPosition);

            // NodesDescription is stored under the CurveNodes attribute id, so the property name
            // and the constant name do not match.
            Property(item => item.NodesDescription)
                .HasContentAttributeId(MapperConstants.CurveNodes);


            // Rotation types give the current id first and the Hinge-suffixed id as obsolete. The
            // translation types below declare no obsolete id, unlike in the structural member
            // configuration.
            Property(hinge => hinge.RotationXType)
                .HasContentAttributeId(MapperConstants.RotationXType)
                .HasObsoleteContentAttributeId(MapperConstants.RotationXTypeHinge);
            Property(hinge => hinge.RotationYType)
                .HasContentAttributeId(MapperConstants.RotationYType)
                .HasObsoleteContentAttributeId(MapperConstants.RotationYTypeHinge);
            Property(hinge => hinge.RotationZType)
                .HasContentAttributeId(MapperConstants.RotationZType)
                .HasObsoleteContentAttributeId(MapperConstants.RotationZTypeHinge);

            Property(item => item.RotationXStiffness)
                .HasContentAttributeId(MapperConstants.RotationXStiffnessRotationalStiffness);
            Property(item => item.RotationYStiffness)
                .HasContentAttributeId(MapperConstants.RotationYStiffnessRotationalStiffness);
            Property(item => item.RotationZStiffness)
                .HasContentAttributeId(MapperConstants.RotationZStiffnessRotationalStiffness);
            // Resistances are mapped here and in the rigid cross configuration. The structural
            // member configuration maps stiffnesses but no resistances.
            Property(item => item.RotationXResistance)
                .HasContentAttributeId(MapperConstants.RotationXResistanceTorque);
            Property(item => item.RotationYResistance)
                .HasContentAttributeId(MapperConstants.RotationYResistanceTorque);
            Property(item => item.RotationZResistance)
                .HasContentAttributeId(MapperConstants.RotationZResistanceTorque);


            Property(item => item.TranslationXType)
                .HasContentAttributeId(MapperConstants.TranslationXType);
            Property(item => item.TranslationYType)
                .HasContentAttributeId(MapperConstants.TranslationYType);
            Property(item => item.TranslationZType)
                .HasContentAttributeId(MapperConstants.TranslationZType);

            Property(item => item.TranslationXStiffness)
                .HasContentAttributeId(MapperConstants.TranslationXStiffnessForcePerLength);
            Property(item => item.TranslationYStiffness)
                .HasContentAttributeId(MapperConstants.TranslationYStiffnessForcePerLength);
            Property(item => item.TranslationZStiffness)
                .HasContentAttributeId(MapperConstants.TranslationZStiffnessForcePerLength);

            Property(item => item.TranslationXResistance)
                .HasContentAttributeId(MapperConstants.TranslationXResistanceForce);
            Property(item => item.TranslationYResistance)
                .HasContentAttributeId(MapperConstants.TranslationYResistanceForce);
            Property(item => item.TranslationZResistance)
                .HasContentAttributeId(MapperConstants.TranslationZResistanceForce);
        }
    }
}
