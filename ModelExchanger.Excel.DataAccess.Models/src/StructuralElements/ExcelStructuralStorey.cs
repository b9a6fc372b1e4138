/*
 * Models a storey that has only a nullable height level.
 */
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public sealed class ExcelStructuralStorey
                : ExcelObjectBase
    {
        public Length? HeightLevel { get; set; }
    }
}
