/*
 * Maps a structural storey by setting its element-type GUID and type name and binding only
 * HeightLevel, as a content attribute; it declares no dependencies or relations.
 */
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using System;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed  class BimPlusStructuralStoreyConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralStorey>
    {
        public BimPlusStructuralStoreyConfiguration()
        {
            ElementType(new Guid("d2e36903-54d7-499b-a189-73e3b0618e22"));
            Type("StructuralStorey");

            Property(instance => instance.HeightLevel).HasContentAttributeId(MapperConstants.HeightLevel);
        }
    }
}
