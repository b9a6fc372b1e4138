/*
 * Two-valued choice: a reference to one item or to multiple items.
 */
namespace ModelExchanger.Excel.DataAccess.Models.Attributes
{
    public enum ReferencesMode {
        ReferencesOne,
        Multiple,
    }
}
