/*
 * Models a load group record with its type, relation and load kind as plain text.
 */
namespace ModelExchanger.Excel.DataAccess.Models.Loads
{
    public sealed class ExcelStructuralLoadGroup
                : ExcelObjectBase
    {
        public string LoadGroupType { get; set; }

        public string Relation { get; set; }

        public string Load { get; set; }
    }
}
