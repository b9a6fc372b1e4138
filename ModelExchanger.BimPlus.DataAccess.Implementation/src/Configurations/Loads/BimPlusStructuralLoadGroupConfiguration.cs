/*
 * Maps a structural load group to BimPlus with its element type id, its type name and four content
 * attributes: load, other load, group type and relation. Unlike the load case that refers to it,
 * it declares no dependencies.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads
{
    public sealed class BimPlusStructuralLoadGroupConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralLoadGroup>
    {
        public BimPlusStructuralLoadGroupConfiguration()
        {
            ElementType(new Guid("1a198eec-ff12-4a05-b39e-999cd16bb372"));
            Type("StructuralLoadGroup");

            Property(loadGroup => loadGroup.Load).HasContentAttributeId(MapperConstants.Load);
            Property(loadGroup => loadGroup.LoadOther).HasContentAttributeId(MapperConstants.OtherLoad);
            Property(loadGroup => loadGroup.LoadGroupType).HasContentAttributeId(MapperConstants.LoadGroupType);
            Property(loadGroup => loadGroup.Relation).HasContentAttributeId(MapperConstants.Relation);
        }
    }
}
