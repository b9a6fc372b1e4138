/*
 * Up to three thickness values, each paired with a point string; it is not a module object, so it
 * has no row or identifier.
 */
using GarveNor;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Subtypes
{
    public sealed class ExcelMemberThickness
    {
        public string Distribution { get; set; }

        public Length? ThicknessFirst { get; set; }

        public string PointFirst { get; set; }

        public Length? ThicknessSecond { get; set; }

        public string PointSecond { get; set; }

        public Length? ThicknessThird { get; set; }

        public string PointThird { get; set; }
    }
}
