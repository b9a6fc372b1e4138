/*
 * Subsoil name and description, with C1X, C1Y and stiffness as specific weights, C1Z as text, and
 * C2X, C2Y as force per length.
 */
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Interfaces
{
    public interface IExcelHasSubsoil
    {
        string SubsoilName { get; set; }
        string SubsoilDescription { get; set; }
        SpecificWeight? SubsoilC1X { get; set; }
        SpecificWeight? SubsoilC1Y { get; set; }
        string SubsoilC1Z { get; set; }
        SpecificWeight? SubsoilStiffness { get; set; }
        ForcePerLength? SubsoilC2X { get; set; }
        ForcePerLength? SubsoilC2Y { get; set; }
    }
}
