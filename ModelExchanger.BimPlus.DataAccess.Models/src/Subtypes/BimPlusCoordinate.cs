/*
 * Named plain 3D point that satisfies IBimPlusCoordinate, so it can be the coordinate type of a
 * BimPlusCurve.
 */
using GarveNor;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;

namespace ModelExchanger.BimPlus.DataAccess.Models.Subtypes
{
    public class BimPlusCoordinate : IBimPlusCoordinate, IHasName
    {
        public string Name { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }
}
