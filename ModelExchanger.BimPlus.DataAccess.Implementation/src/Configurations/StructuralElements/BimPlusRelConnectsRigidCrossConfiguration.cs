/*
 * Maps a rigid cross connection object to its stored form, all within the constructor through
 * base-class calls. It sets the element type Guid and the type string, records a dependency on
 * structural curve members, and binds each model property to a content attribute id. The nine
 * translation and nine rotation constraint properties use RigidCross-suffixed constants, not the
 * shared constants that the rigid link and structural member configurations use.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class BimPlusRelConnectsRigidCrossConfiguration : BimPlusObjectAbstractConfiguration<BimPlusRelConnectsRigidCross>
    {
        public BimPlusRelConnectsRigidCrossConfiguration()
        {
            DependsOn(typeof(BimPlusStructuralCurveMember));
            // The Guid literal is used exactly as written and nothing in this code derives it, so
            // keep it unchanged when editing.
            ElementType(new Guid("53a486a7-2599-4d9c-ad15-709bc87eead5"));
            Type("RelConnectsRigidCross");

            // The master and slave member names are plain content attributes; no HasRelation link
            // is declared, unlike the Member property in the structural member configuration.
            Property(instance => instance.Member1DMasterName).HasContentAttributeId(MapperConstants.Member1DMasterName);
            Property(instance => instance.Member1DSlaveName).HasContentAttributeId(MapperConstants.Member1DSlaveName);
            Property(instance => instance.ParentId).HasContentAttributeId(MapperConstants.ParentId);

            // BoundaryNodeCondition definition
            Property(instance => instance.Type).HasContentAttributeId(MapperConstants.BoundaryNodeConditionType);

            // translation constraints
            Property(instance => instance.TranslationXType).HasContentAttributeId(MapperConstants.TranslationXTypeRigidCross);
            // Each axis follows the same Type, Stiffness, Resistance pattern, and every property
            // needs its own RigidCross constant because these ids are not shared with the other
            // connection configurations.
            Property(instance => instance.TranslationYType).HasContentAttributeId(MapperConstants.TranslationYTypeRigidCross);
            Property(instance => instance.TranslationZType).HasContentAttributeId(MapperConstants.TranslationZTypeRigidCross);
            Property(instance => instance.TranslationXStiffness).HasContentAttributeId(MapperConstants.TranslationXStiffnessRigidCross);
            Property(instance => instance.TranslationYStiffness).HasContentAttributeId(MapperConstants.TranslationYStiffnessRigidCross);
            Property(instance => instance.TranslationZStiffness).HasContentAttributeId(MapperConstants.TranslationZStiffnessRigidCross);
            Property(instance => instance.TranslationXResistance).HasContentAttributeId(MapperConstants.TranslationXResistanceRigidCross);
            Property(instance => instance.TranslationYResistance).HasContentAttributeId(MapperConstants.TranslationYResistanceRigidCross);
            Property(instance => instance.TranslationZResistance).HasContentAttributeId(MapperConstants.TranslationZResistanceRigidCross);

            // rotation constraints
            Property(instance => instance.RotationXType).HasContentAttributeId(MapperConstants.RotationXTypeRigidCross);
            // Rotation mirrors the translation block axis for axis. Unlike the rigid link, no
            // obsolete ids are declared for the rotation types here.
            Property(instance => instance.RotationYType).HasContentAttributeId(MapperConstants.RotationYTypeRigidCross);
            Property(instance => instance.RotationZType).HasContentAttributeId(MapperConstants.RotationZTypeRigidCross);
            Property(instance => instance.RotationXStiffness).HasContentAttributeId(MapperConstants.RotationXStiffnessRigidCross);
            Property(instance => instance.RotationYStiffness).HasContentAttributeId(MapperConstants.RotationYStiffnessRigidCross);
            Property(instance => instance.RotationZStiffness).HasContentAttributeId(MapperConstants.RotationZStiffnessRigidCross);
            Property(instance => instance.RotationXResistance).HasContentAttributeId(MapperConstants.RotationXResistanceRigidCross);
            Property(instance => instance.RotationYResistance).HasContentAttributeId(MapperConstants.RotationYResistanceRigidCross);
            Property(instance => instance.RotationZResistance).HasContentAttributeId(MapperConstants.RotationZResistanceRigidCross);
        }
    }
}
