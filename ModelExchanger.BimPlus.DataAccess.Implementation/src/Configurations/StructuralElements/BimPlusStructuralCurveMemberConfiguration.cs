/*
 * Maps the curve member model onto content attributes, on top of the shared curve member base
 * configuration. The constructor sets a type name and an element GUID, and adds the varying curve
 * member type as a dependency. It then pairs each property with an attribute id from
 * MapperConstants through Property and HasContentAttributeId. Four of those mappings also carry
 * ShouldUpload(false).
 */
namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    using System;
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.BimPlus.DataAccess.Models.Constants;
    using ModelExchanger.BimPlus.DataAccess.Models.Libraries;
    using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

    public sealed class BimPlusStructuralCurveMemberConfiguration : BimPlusStructuralCurveMemberBaseConfiguration<BimPlusStructuralCurveMember>
    {
        public BimPlusStructuralCurveMemberConfiguration()
        {
            Type("StructuralCurveMember");
            ElementType(new Guid("44658249-5E59-4F47-A1D4-339EC0A7A22E"));
            // Unlike the rib configuration, which appends to the result of DependsOn(), this names
            // the varying type through DependsOnAdditional.
            DependsOnAdditional(typeof(BimPlusStructuralCurveMemberVarying)); 

            // The three local-axis adjustment components use the generic X, Y and Z ids, not
            // member-specific constants.
            Property(curveMember => curveMember.LCSAdjustmentX)
                .HasContentAttributeId(MapperConstants.X);
            
            Property(curveMember => curveMember.LCSAdjustmentY)
                .HasContentAttributeId(MapperConstants.Y);
            
            Property(curveMember => curveMember.LCSAdjustmentZ)
                .HasContentAttributeId(MapperConstants.Z);

            // EccentricityEy and EccentricityEz, together with TypeOld and TypeOldOther below, are
            // the only mappings here with ShouldUpload(false).
            Property(curveMember => curveMember.EccentricityEy)
                .HasContentAttributeId(MapperConstants.EccentricityEy)
                .ShouldUpload(false);
            
            Property(curveMember => curveMember.EccentricityEz)
                .HasContentAttributeId(MapperConstants.EccentricityEz)
                .ShouldUpload(false);

            // Structural and analysis eccentricities each have separate Y and Z values at the
            // begin and end, so they make eight attributes.
            Property(curveMember => curveMember.StructuralEccentricityYBegin)
                .HasContentAttributeId(MapperConstants.StructuralEccentricityYBegin);
            
            Property(curveMember => curveMember.StructuralEccentricityYEnd)
                .HasContentAttributeId(MapperConstants.StructuralEccentricityYEnd);
            
            Property(curveMember => curveMember.StructuralEccentricityZBegin)
                .HasContentAttributeId(MapperConstants.StructuralEccentricityZBegin);
            
            Property(curveMember => curveMember.StructuralEccentricityZEnd)
                .HasContentAttributeId(MapperConstants.StructuralEccentricityZEnd);

            Property(curveMember => curveMember.AnalysisEccentricityYBegin)
                .HasContentAttributeId(MapperConstants.AnalysisEccentricityYBegin);
            
            Property(curveMember => curveMember.AnalysisEccentricityYEnd)
                .HasContentAttributeId(MapperConstants.AnalysisEccentricityYEnd);
            
            Property(curveMember => curveMember.AnalysisEccentricityZBegin)
                .HasContentAttributeId(MapperConstants.AnalysisEccentricityZBegin);

            Property(curveMember => curveMember.AnalysisEccentricityZEnd)
                .HasContentAttributeId(MapperConstants.AnalysisEccentricityZEnd);

            Property(curveMember => curveMember.LCSAdjustmentLCS)
                .HasContentAttributeId(MapperConstants.LCSType1DMember);

            Property(curveMember => curveMember.LCSAdjustmentRotation)
                .HasContentAttributeId(MapperConstants.LCSRotation);

            // The two old type fields have upload switched off, while Type further down has no
            // ShouldUpload call, so the three type attributes are not configured alike.
            Property(curveMember => curveMember.TypeOld)
                .HasContentAttributeId(MapperConstants.Member1DType)
                .ShouldUpload(false);

            Property(curveMember => curveMember.TypeOldOther)
                .HasContentAttributeId(MapperConstants.OtherMember1DType)
                .ShouldUpload(false);
            
            Property(curveMember => curveMember.Type)
                .HasContentAttributeId(MapperConstants.Type);

            Property(curveMember => curveMember.SystemLine)
                .HasContentAttributeId(MapperConstants.SystemLine);

            Property(curveMember => curveMember.InternalNodes)
                .HasContentAttributeId(MapperConstants.InternalNodes);

            Property(curveMember => curveMember.ArbitraryDefinitionName)
                .HasContentAttributeId(MapperConstants.ArbitraryDefinition);

            // The rib configuration maps ParentId to the same ParentId id.
            Property(curveMember => curveMember.ParentId)
                .HasContentAttributeId(MapperConstants.ParentId);
        }
    }
}
