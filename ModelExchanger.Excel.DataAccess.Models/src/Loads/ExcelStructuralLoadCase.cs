/*
 * Models a load case record, and it keeps description, action type, load group, load type and
 * duration as unparsed text.
 */
namespace ModelExchanger.Excel.DataAccess.Models.Loads
{
    public sealed class ExcelStructuralLoadCase
                : ExcelObjectBase
    {
        public string Description { get; set; }

        public string ActionType { get; set; }

        public string LoadGroup { get; set; }

        public string LoadType { get; set; }

        public string Duration { get; set; }
    }
}
