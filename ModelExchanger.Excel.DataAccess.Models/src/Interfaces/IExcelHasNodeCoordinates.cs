/*
 * Coordinates as one array of nullable lengths per axis, so single entries may be absent.
 */
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.Interfaces
{
    public interface IExcelHasNodeCoordinates
    {
        Length?[] CoordinatesX { get; set; }
        Length?[] CoordinatesY { get; set; }
        Length?[] CoordinatesZ { get; set; }
    }
}
