/*
 * Describes subsoil settings: a name and description, C1 values along X and Y, C2 values along X
 * and Y, and a stiffness.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Interfaces
{
    public interface IBimPlusHasSubsoil
    {
        string SubsoilName { get; set; }
        string SubsoilDescription { get; set; }
        double SubsoilC1X { get; set; }
        double SubsoilC1Y { get; set; }
        string SubsoilC1Z { get; set; }
        double SubsoilStiffness { get; set; }
        double SubsoilC2X { get; set; }
        double SubsoilC2Y { get; set; }
    }
}
