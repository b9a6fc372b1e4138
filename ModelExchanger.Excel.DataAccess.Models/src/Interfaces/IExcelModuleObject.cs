/*
 * An identified object that also carries an integer row number.
 */
using GarveNor.FluentValidation;

namespace ModelExchanger.Excel.DataAccess.Models.Interfaces
{
    public interface IExcelModuleObject : IObjectIdentifier
    {
        int RowNumber { get; set; }
    }
}
