/*
 * Maps a structural member connection object to its stored form: an element type Guid, the type
 * string RelConnectsStructuralCurveMember, a dependency on structural curve members, and a content
 * attribute id for each property. Rotation and translation types each pair a current id with an
 * obsolete-marked Hinge-suffixed id. Stiffnesses have one id each, and no resistance is mapped.
 * Member is the only property bound through a relation instead of a content attribute.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class BimPlusRelConnectsStructuralMemberConfiguration : BimPlusObjectAbstractConfiguration<BimPlusRelConnectsStructuralMember>
    {
        public BimPlusRelConnectsStructuralMemberConfiguration()
        {
            // The Guid is written in upper case. Guid parsing ignores case, so it gives the same
            // value as its lower-case form.
            ElementType(new Guid("679DAD3B-4D8B-427A-9BA1-44B639D9A646"));
            // The type string says StructuralCurveMember, while the class name says
            // StructuralMember.
            Type("RelConnectsStructuralCurveMember");

            DependsOn(typeof(BimPlusStructuralCurveMember));

            Property(hinge => hinge.Position)
                .HasContentAttributeId(MapperConstants.Position);
            // MemberName is stored under the Member attribute id, separately from the Member
            // property that is mapped as a relation at the end.
            Property(hinge => hinge.MemberName)
                .HasContentAttributeId(MapperConstants.Member);


            Property(hinge => hinge.RotationXType)
                .HasContentAttributeId(MapperConstants.RotationXType)
                .HasObsoleteContentAttributeId(MapperConstants.RotationXTypeHinge);
            Property(hinge => hinge.RotationYType)
                .HasContentAttributeId(MapperConstants.RotationYType)
                .HasObsoleteContentAttributeId(MapperConstants.RotationYTypeHinge);
            Property(hinge => hinge.RotationZType)
                .HasContentAttributeId(MapperConstants.RotationZType)
                .HasObsoleteContentAttributeId(MapperConstants.RotationZTypeHinge);


            Property(hinge => hinge.RotationXStiffness)
                .HasContentAttributeId(MapperConstants.RotationXStiffnessRotationalStiffness);
            Property(hinge => hinge.RotationYStiffness)
                .HasContentAttributeId(MapperConstants.RotationYStiffnessRotationalStiffness);
            Property(hinge => hinge.RotationZStiffness)
                .HasContentAttributeId(MapperConstants.RotationZStiffnessRotationalStiffness);


            // Translation types carry obsolete ids here, unlike in the rigid link configuration.
            Property(hinge => hinge.TranslationXType)
                .HasContentAttributeId(MapperConstants.TranslationXType)
                .HasObsoleteContentAttributeId(MapperConstants.TranslationXTypeHinge);
            Property(hinge => hinge.TranslationYType)
                .HasContentAttributeId(MapperConstants.TranslationYType)
                .HasObsoleteContentAttributeId(MapperConstants.TranslationYTypeHinge);
            Property(hinge => hinge.TranslationZType)
                .HasContentAttributeId(MapperConstants.TranslationZType)
                .HasObsoleteContentAttributeId(MapperConstants.TranslationZTypeHinge);

            Property(hinge => hinge.TranslationXStiffness)
                .HasContentAttributeId(MapperConstants.TranslationXStiffnessForcePerLength);
            Property(hinge => hinge.TranslationYStiffness)
                .HasContentAttributeId(MapperConstants.TranslationYStiffnessForcePerLength);
            Property(hinge => hinge.TranslationZStiffness)
                .HasContentAttributeId(MapperConstants.TranslationZStiffnessForcePerLength);
            

            Property(hinge => hinge.ParentId)
                .HasContentAttributeId(MapperConstants.ParentId);
            // Member is bound by the relation name RelConnectsStructuralActivity instead of an
            // attribute id.
            Property(hinge => hinge.Member)
                .HasRelation("RelConnectsStructuralActivity");
        }
    }
}
