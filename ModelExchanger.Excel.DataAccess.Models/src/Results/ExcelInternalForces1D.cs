/*
 * Models one 1D internal force result row: member, position, case, the axial and shear forces,
 * three moments as Torque, and an extreme marker.
 */
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Results
{
    public sealed class ExcelInternalForces1D
        : ExcelResultBase
    {
        public string MemberName { get; set; }

        public Length? Position { get; set; }
        
        public string Case { get; set; }

        public Force? N { get; set; }

        public Force? Vy { get; set; }

        public Force? Vz { get; set; }

        public Torque? Mx { get; set; }

        public Torque? My { get; set; }

        public Torque? Mz { get; set; }

        public string Extreme { get; set; }
    }
}
