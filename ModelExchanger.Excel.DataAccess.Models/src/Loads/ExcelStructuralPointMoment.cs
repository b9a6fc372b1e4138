/*
 * Models a point moment by fixing the base value type to Torque.
 */
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Loads
{
    public sealed class ExcelStructuralPointMoment
        : ExcelStructuralPointLoadBase<Torque>
    {
        public override Torque? Value { get; set; }
    }
}
