/*
 * Models one node displacement result row: case, three translations, three rotations as angles,
 * total displacement and an extreme marker.
 */
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Results
{
    public sealed class ExcelDisplacementInNodes0D
        : ExcelResultBase
    {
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
