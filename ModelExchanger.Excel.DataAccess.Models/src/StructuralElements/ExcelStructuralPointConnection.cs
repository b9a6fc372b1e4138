/*
 * A node with nullable coordinates, so a missing X, Y or Z stays null rather than zero.
 */
using GarveNor;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public sealed class ExcelStructuralPointConnection : ExcelObjectBase
    {
        public ExcelStructuralPointConnection()
        {
        }

        public Length? X { get; set; }

        public Length? Y { get; set; }

        public Length? Z { get; set; }
    }
}
