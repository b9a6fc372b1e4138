/*
 * Three index and pressure pairs, all nullable, so any pair may be partly or wholly unset; this is
 * not a row-backed object.
 */
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Subtypes
{
    public sealed class ExcelStructuralSurfaceActionFreeLoadDefinition
    {
        public int? IndexFirst { get; set; }

        public Pressure? ValueFirst { get; set; }

        public int? IndexSecond { get; set; }

        public Pressure? ValueSecond { get; set; }

        public int? IndexThird { get; set; }

        public Pressure? ValueThird { get; set; }
    }
}
