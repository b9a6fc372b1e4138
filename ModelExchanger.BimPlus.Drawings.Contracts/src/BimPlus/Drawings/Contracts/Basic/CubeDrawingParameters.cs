/*
 * Carries what is needed to draw a cube: a Polyeder, the CoordinateSystem that places it and a
 * size as a UnitsNet Length.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;

namespace ModelExchanger.BimPlus.Drawings.Contracts.Basic
{
    public class CubeDrawingParameters : IDrawingParameters
    {
        public CubeDrawingParameters(
            Polyeder polyeder,
            CoordinateSystem coordinateSystem,
            UnitsNet.Length size)
        {
            // Both reference arguments go through Guard.IsNotNull before any property is set; Size
            // is a struct and is stored unchecked.
            Guard.IsNotNull(coordinateSystem, nameof(coordinateSystem));
            Guard.IsNotNull(polyeder, nameof(polyeder));

            Polyeder = polyeder;
            CoordinateSystem = coordinateSystem;
            Size = size;
        }

        public CoordinateSystem CoordinateSystem { get; }

        public UnitsNet.Length Size { get; }

        public Polyeder Polyeder { get; }
    }
}
