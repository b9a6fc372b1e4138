/*
 * Declares how an edge connection object is mapped. The constructor uses calls inherited from the
 * generic base configuration to set a fixed element-type GUID and the type name
 * "StructuralEdgeConnection", list the types it depends on, and bind each model property either to
 * a content attribute constant or to a named relation. The class keeps no state of its own beyond
 * what those base calls record, so all of its behaviour sits in the constructor.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using System;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class BimPlusStructuralEdgeConnectionConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralEdgeConnection>
    {
        public BimPlusStructuralEdgeConnectionConfiguration()
        {
            ElementType(new Guid("C6C341AB-EB4B-4FB7-BB71-616BEB0F2CB1"));
            Type("StructuralEdgeConnection");
            // Five dependency types are listed: surface member, varying surface member, opening,
            // region and curve edge. They line up with the Member2DName, Member2DVaryingName,
            // Member2DOpeningName, Member2DRegionName and InternalEdgeName properties mapped
            // below.
            DependsOn(typeof(BimPlusStructuralSurfaceMember), typeof(BimPlusStructuralSurfaceMemberVarying), typeof(BimPlusStructuralSurfaceMemberOpening), typeof(BimPlusStructuralSurfaceMemberRegion), typeof(BimPlusStructuralCurveEdge));

            Property(support => support.BoundaryCondition).HasContentAttributeId(MapperConstants.BoundaryCondition);
            Property(support => support.Member2DName).HasContentAttributeId(MapperConstants.Member2D);
            Property(support => support.Member2DVaryingName).HasContentAttributeId(MapperConstants.Member2DVarying);
            Property(support => support.Member2DOpeningName).HasContentAttributeId(MapperConstants.Member2DOpening);
            Property(support => support.Member2DRegionName).HasContentAttributeId(MapperConstants.Member2DRegion);
            Property(support => support.InternalEdgeName).HasContentAttributeId(MapperConstants.InternalEdge);
            Property(support => support.CoordinateSystem).HasContentAttributeId(MapperConstants.CoordinateSystem);
            Property(support => support.CoordinateDefinition).HasContentAttributeId(MapperConstants.CoordinateDefinition);
            Property(support => support.Edge).HasContentAttributeId(MapperConstants.Edge);
            Property(support => support.EndPointRelative).HasContentAttributeId(MapperConstants.EndPointRelative);
            Property(support => support.EndPointAbsolute).HasContentAttributeId(MapperConstants.EndPointAbsolute);
            Property(support => support.Origin).HasContentAttributeId(MapperConstants.Origin);
            Property(support => support.StartPointRelative).HasContentAttributeId(MapperConstants.StartPointRelative);
            Property(support => support.StartPointAbsolute).HasContentAttributeId(MapperConstants.StartPointAbsolute);
            Property(support => support.RotationXStiffness).HasContentAttributeId(MapperConstants.RotationXStiffnessRotationalStiffnessPerLength);
            Property(support => support.RotationYStiffness).HasContentAttributeId(MapperConstants.RotationYStiffnessRotationalStiffnessPerLength);
            Property(support => support.RotationZStiffness).HasContentAttributeId(MapperConstants.RotationZStiffnessRotationalStiffnessPerLength);
            Property(support => support.RotationXType).HasContentAttributeId(MapperConstants.RotationXType);
            Property(support => support.RotationYType).HasContentAttributeId(MapperConstants.RotationYType);
            Property(support => support.RotationZType).HasContentAttributeId(MapperConstants.RotationZType);
            // Type is bound to the boundary node condition type constant, the same one the point
            // support configuration uses for its own Type property.
            Property(support => support.Type).HasContentAttributeId(MapperConstants.BoundaryNodeConditionType);
            Property(support => support.TranslationXStiffness).HasContentAttributeId(MapperConstants.TranslationXStiffnessPressure);
            Property(support => support.TranslationYStiffness).HasContentAttributeId(MapperConstants.TranslationYStiffnessPressure);
            Property(support => support.TranslationZStiffness).HasContentAttributeId(MapperConstants.TranslationZStiffnessPressure);
            Property(support => support.TranslationXType).HasContentAttributeId(MapperConstants.TranslationXType);
            Property(support => support.TranslationYType).HasContentAttributeId(MapperConstants.TranslationYType);
            Property(support => support.TranslationZType).HasContentAttributeId(MapperConstants.TranslationZType);
            Property(support => support.ParentId).HasContentAttributeId(MapperConstants.ParentId);
            // Only Member2D and Member2DVarying are relations; every other property in this
            // constructor is a content attribute. Both use the same relation name,
            // "RelConnectsStructuralActivity", which the point support configuration also uses for
            // its Node.
            Property(support => support.Member2D).HasRelation("RelConnectsStructuralActivity");
            Property(support => support.Member2DVarying).HasRelation("RelConnectsStructuralActivity");
        }
    }
}
