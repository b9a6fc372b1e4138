/*
 * Models a point force, and narrows the base value to Force. It adds one direction vector, which
 * starts as an empty instance so a new object does not return null for it.
 */
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Loads
{
    public sealed class ExcelStructuralPointAction
        : ExcelStructuralPointLoadBase<Force>, IExcelHasLoadDirectionVector<Force>
    {
        /// <summary>
        /// Overrides the base property with the same type, so the value is stored here rather than
        /// in the base class.
        /// </summary>
        public override Force? Value { get; set; }

        public ExcelLoadDirectionVector<Force> DirectionVector { get; set; } = new ExcelLoadDirectionVector<Force>();
    }
}
