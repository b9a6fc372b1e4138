/*
 * Its Name is separate from the inherited ObjectName, so setting Name leaves the derived
 * identifier unchanged.
 */
namespace ModelExchanger.Excel.DataAccess.Models.Subtypes.CrossSectionShape
{
    public sealed class ExcelCompositeShapeDef : ExcelModuleObject
    {
        public ExcelCompositeShapeDef()
        {
        }

        public string Name { get; set; }

        public string[] PolygonContours { get; set; }

        public string[] Materials { get; set; }
    }
}
