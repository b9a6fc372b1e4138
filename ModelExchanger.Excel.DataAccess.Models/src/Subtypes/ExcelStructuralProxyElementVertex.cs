/*
 * One vertex of a proxy element; Index and the coordinates are non-nullable, so unset values hold
 * their defaults rather than null.
 */
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Subtypes
{
    public sealed class ExcelStructuralProxyElementVertex : ExcelModuleObject
    {
        public ExcelStructuralProxyElementVertex()
        {
        }

        public string StructuralProxyElement { get; set; }

        public int Index { get; set; }

        public Length X { get; set; }

        public Length Y { get; set; }

        public Length Z { get; set; }
    }
}
