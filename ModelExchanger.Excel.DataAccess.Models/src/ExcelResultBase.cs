/*
 * Adds no members; derived types inherit ExcelObjectBase's Guid, Name and row identifier.
 */
namespace ModelExchanger.Excel.DataAccess.Models
{
    public abstract class ExcelResultBase : ExcelObjectBase
    {
        protected ExcelResultBase()
        {
        }
    }
}
