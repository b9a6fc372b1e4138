/*
 * Adds a second direction vector to the single-vector load interface, using the same value-type
 * quantity constraint.
 */
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Interfaces
{
    public interface IExcelHasTwoLoadDirectionVectors<TValue> : IExcelHasLoadDirectionVector<TValue>
        where TValue : struct, IQuantity
    {
        ExcelLoadDirectionVector<TValue> DirectionVector2 { get; set; }
    }
}
