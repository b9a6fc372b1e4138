/*
 * Models a load combination as text fields plus three arrays of factors, multipliers and load case
 * names. Nothing here checks that the three array lengths agree.
 */
namespace ModelExchanger.Excel.DataAccess.Models.Loads
{
    public sealed class ExcelStructuralLoadCombination
                : ExcelObjectBase
    {
        public string Description { get; set; }

        public string Category { get; set; }

        public string NationalStandard { get; set; }

        public double?[] LoadFactors { get; set; }

        public double?[] LoadMultipliers { get; set; }

        public string[] LoadCases { get; set; }
    }
}
