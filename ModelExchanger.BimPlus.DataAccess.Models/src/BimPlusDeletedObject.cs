/*
 * Marks a BIM object as deleted and adds only an ObjectType string.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models
{
    public sealed class BimPlusDeletedObject : BimPlusObjectAbstract
    {
        public string ObjectType { get; set; }
    }
}
