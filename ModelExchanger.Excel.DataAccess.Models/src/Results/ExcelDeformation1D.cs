/*
 * Models one 1D member deformation result row: member name, position along the member, case, three
 * translations, three rotations, total displacement and extreme flag.
 */
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Results
{
    /// <summary>
    /// Not sealed, so other result types can derive from it.
    /// </summary>
    public class ExcelDeformation1D
        : ExcelResultBase
    {
        public string MemberName { get; set; }

        public Length? Position { get; set; }

        public string Case { get; set; }

        public Length? Ux { get; set; }

        public Length? Uy { get; set; }

        public Length? Uz { get; set; }

        public Angle? Fix { get; set; }

        public Angle? Fiy { get; set; }

        public Angle? Fiz { get; set; }

        public Length? UTotal { get; set; }

        public string Extreme { get; set; }

    }
}
