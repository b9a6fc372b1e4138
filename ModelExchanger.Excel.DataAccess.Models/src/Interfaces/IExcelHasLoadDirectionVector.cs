/*
 * Load row holding a direction both as text and as a vector whose components are a value-type
 * UnitsNet quantity.
 */
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Interfaces
{
    public interface IExcelHasLoadDirectionVector<TValue> where TValue : struct, IQuantity
    {
        string Direction { get; set; }
        ExcelLoadDirectionVector<TValue> DirectionVector { get; set; }
    }
}
