/*
 * Object that keeps its cross sections, spans and alignments as plain strings.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    public sealed class BimPlusStructuralCurveMemberVarying : BimPlusObjectAbstract
    {
        public string CrossSections { get; set; }
        public string Spans { get; set; }
        public string Alignments { get; set; }
    }
}
