/*
 * Maps a thermal surface action onto bimplus content attributes under its own element type GUID
 * and type name, listing surface members, member regions and load cases as dependencies. The
 * member, region and load case are referenced only through name attributes; no relations are
 * declared.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads
{
    public sealed class BimPlusStructuralSurfaceActionThermalConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralSurfaceActionThermal>
    {
        public BimPlusStructuralSurfaceActionThermalConfiguration()
        {
            DependsOn(typeof(BimPlusStructuralSurfaceMember), typeof(BimPlusStructuralSurfaceMemberRegion), typeof(BimPlusStructuralLoadCase));
            ElementType(new Guid("f49e9753-7f57-45de-8481-4a8568e845d4"));
            Type("StructuralSurfaceActionThermal");
            Property(instance => instance.Variation).HasContentAttributeId(MapperConstants.Variation);
            // Value1 maps to the TempT attribute and Value2 to TempB, so swapping these two lines
            // would swap the stored temperatures.
            Property(instance => instance.Value1).HasContentAttributeId(MapperConstants.TempT);
            Property(instance => instance.Value2).HasContentAttributeId(MapperConstants.TempB);
            Property(instance => instance.Member2DName).HasContentAttributeId(MapperConstants.Member2D);
            Property(instance => instance.Member2DRegionName).HasContentAttributeId(MapperConstants.Member2DRegion);
            Property(instance => instance.LoadCaseName).HasContentAttributeId(MapperConstants.LoadCase);
            Property(instance => instance.ParentId).HasContentAttributeId(MapperConstants.ParentId);
        }
    }
}
