/*
 * Maps a point connection by setting its type name and element-type GUID and binding X, Y and Z as
 * location attributes rather than content attributes, with Results bound as a content attribute.
 * Unlike the other configurations in this folder, it declares no dependencies and no relations.
 */
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using System;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class BimPlusStructuralPointConnectionConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralPointConnection>
    {
        public BimPlusStructuralPointConnectionConfiguration()
        {
            Type("StructuralPointConnection");
            ElementType(new Guid("02ECD21E-E968-4428-9B7B-1083832C30C7"));

            Property(node => node.X).HasLocationAttribute(MapperConstants.LocationX);
            Property(node => node.Y).HasLocationAttribute(MapperConstants.LocationY);
            Property(node => node.Z).HasLocationAttribute(MapperConstants.LocationZ);
            Property(node => node.Results).HasContentAttributeId(MapperConstants.Results);
        }
    }
}
