/*
 * Maps a point support to its stored form. The constructor sets the element-type GUID and type
 * name and declares a dependency on the point connection type. It then binds the support type,
 * node name, and the type and stiffness of each of the six rotation and translation directions to
 * content attribute constants, and binds Node as a relation.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using System;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class BimPlusStructuralPointSupportConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralPointSupport>
    {
        public BimPlusStructuralPointSupportConfiguration()
        {
            ElementType(new Guid("8E77B645-B4C9-42E0-8F36-2BC53931D483"));
            Type("StructuralPointSupport");
            // The point connection is the only dependency, matching the single Node relation and
            // the NodeName attribute mapped below.
            DependsOn(typeof(BimPlusStructuralPointConnection));

            Property(support => support.Type).HasContentAttributeId(MapperConstants.BoundaryNodeConditionType);
            Property(support => support.NodeName).HasContentAttributeId(MapperConstants.NodeName);
            Property(support => support.RotationXType).HasContentAttributeId(MapperConstants.RotationXType);
            Property(support => support.RotationYType).HasContentAttributeId(MapperConstants.RotationYType);
            Property(support => support.RotationZType).HasContentAttributeId(MapperConstants.RotationZType);
            // Rotational stiffness uses the plain rotational-stiffness constants, not the
            // per-length ones the edge connection configuration uses for the same properties.
            Property(support => support.RotationXStiffness).HasContentAttributeId(MapperConstants.RotationXStiffnessRotationalStiffness);
            Property(support => support.RotationYStiffness).HasContentAttributeId(MapperConstants.RotationYStiffnessRotationalStiffness);
            Property(support => support.RotationZStiffness).HasContentAttributeId(MapperConstants.RotationZStiffnessRotationalStiffness);
            Property(support => support.TranslationXType).HasContentAttributeId(MapperConstants.TranslationXType);
            Property(support => support.TranslationYType).HasContentAttributeId(MapperConstants.TranslationYType);
            Property(support => support.TranslationZType).HasContentAttributeId(MapperConstants.TranslationZType);
            // Translational stiffness uses the force-per-length constants, whereas the edge
            // connection maps the same property names to pressure constants.
            Property(support => support.TranslationXStiffness).HasContentAttributeId(MapperConstants.TranslationXStiffnessForcePerLength);
            Property(support => support.TranslationYStiffness).HasContentAttributeId(MapperConstants.TranslationYStiffnessForcePerLength);
            Property(support => support.TranslationZStiffness).HasContentAttributeId(MapperConstants.TranslationZStiffnessForcePerLength);
            // Node is the only relation in this configuration, and its relation name is the same
            // literal the edge connection uses for its member relations.
            Property(support => support.Node).HasRelation("RelConnectsStructuralActivity");
        }
    }
}
