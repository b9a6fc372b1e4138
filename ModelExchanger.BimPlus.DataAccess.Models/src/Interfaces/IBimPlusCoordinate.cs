/*
 * Describes a named, read-only point with X, Y and Z coordinates as doubles.
 */
using GarveNor;

namespace ModelExchanger.BimPlus.DataAccess.Models.Interfaces
{
    public interface IBimPlusCoordinate : IHasName
    {
        string Name { get; }
        double X { get; }
        double Y { get; }
        double Z { get; }
    }
}
