/*
 * Three nullable components of any unit struct, so one axis can be absent.
 */
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Subtypes
{
    public sealed class ExcelLoadDirectionVector<TValue> where TValue : struct, IQuantity
    {
        public TValue? X { get; set; }

        public TValue? Y { get; set; }

        public TValue? Z { get; set; }
    }
}
