/*
 * Holds three arrays with no length check among them; Spans are unitless doubles whose entries may
 * be null.
 */
namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public sealed class ExcelStructuralCurveMemberVarying : ExcelObjectBase
    {
        public ExcelStructuralCurveMemberVarying()
        {
        }

        public string[] CrossSections { get; set; }

        public double?[] Spans { get; set; }

        public string[] Alignments { get; set; }
    }
}
