/*
 * Names model visibility states; Undefined is zero, the default for unset fields.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Enums
{
    public enum BimPlusModelStatus
    {
        Undefined,
        Private,
        Public,
    }
}
