/*
 * Configures how a thermal load acting along a curve member is mapped to and from BimPlus objects.
 * The constructor sets the element type identifier and type name, declares the load case, curve
 * member and curve member rib types as dependencies, and binds each model property to a content
 * attribute id. All mapping is declared in the constructor, and the class has no other state or
 * methods.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads
{
    public sealed class BimPlusStructuralCurveActionThermalConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralCurveActionThermal>
    {
        public BimPlusStructuralCurveActionThermalConfiguration()
        {
            ElementType(new Guid("49b03c77-e0e4-4de5-ba03-d74dec78c477"));
            Type("StructuralCurveActionThermal");

            // The three dependencies correspond to the properties that refer to other elements by
            // name: MemberName, MemberRibName and LoadCaseName.
            DependsOn(typeof(BimPlusStructuralLoadCase), typeof(BimPlusStructuralCurveMember), typeof(BimPlusStructuralCurveMemberRib));

            Property(instance => instance.MemberName)
                .HasContentAttributeId(MapperConstants.Member);
            Property(instance => instance.MemberRibName)
                .HasContentAttributeId(MapperConstants.MemberRib);

            Property(instance => instance.LoadCaseName)
                .HasContentAttributeId(MapperConstants.LoadCase);
            Property(instance => instance.ForceAction)
                .HasContentAttributeId(MapperConstants.CurveForceAction);
            Property(instance => instance.Variation)
                .HasContentAttributeId(MapperConstants.Variation);

            Property(instance => instance.ParentId)
                .HasContentAttributeId(MapperConstants.ParentId);
            // DeltaT, TempT, TempB, TempL and TempR each have their own attribute id, so each
            // temperature value is kept as a separate attribute rather than being combined into
            // one.
            Property(instance => instance.DeltaT)
                .HasContentAttributeId(MapperConstants.DeltaT);
            Property(instance => instance.TempT).HasContentAttributeId(MapperConstants.TempT);
            Property(instance => instance.TempB)
                .HasContentAttributeId(MapperConstants.TempB);
            Property(instance => instance.TempL)
                .HasContentAttributeId(MapperConstants.TempL);
            Property(instance => instance.TempR)
                .HasContentAttributeId(MapperConstants.TempR);

            // CoordinateDefinition and Origin are mapped next to the point positions below. Start
            // and end points are mapped in both relative and absolute form, each to its own
            // attribute, so neither form is derived from the other here.
            Property(instance => instance.CoordinateDefinition)
                .HasContentAttributeId(MapperConstants.CoordinateDefinition);
            Property(instance => instance.Origin)
                .HasContentAttributeId(MapperConstants.Origin);

            Property(instance => instance.StartPointRelative)
                .HasContentAttributeId(MapperConstants.StartPointRelative);
            Property(instance => instance.StartPointAbsolute)
                .HasContentAttributeId(MapperConstants.StartPointAbsolute);

            Property(instance => instance.EndPointRelative)
                .HasContentAttributeId(MapperConstants.EndPointRelative);
            Property(instance => instance.EndPointAbsolute)
                .HasContentAttributeId(MapperConstants.EndPointAbsolute);
        }
    }
}
