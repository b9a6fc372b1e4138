/*
 * Configures the deleted-object model as type "AbstractProperty" with a fixed element-type Guid,
 * and inherits the name and id mappings of the abstract base.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations
{
    public sealed class BimPlusDeletedObjectConfiguration : BimPlusObjectAbstractConfiguration<BimPlusDeletedObject>
    {
        public BimPlusDeletedObjectConfiguration()
        {
            Type("AbstractProperty");
            ElementType(new Guid("00000000-0000-0000-0000-000000000005"));
        }
    }
}
