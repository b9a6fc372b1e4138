/*
 * Read-only inputs for drawing a triangle: polyeder, coordinate system, height and thickness.
 */
using Infrastructure.Geometry;
using UnitsNet;
using static GarveNor.CodeContracts.Guard;

namespace ModelExchanger.BimPlus.Drawings.Contracts.Basic
{
	public class TriangleDrawingParameters : IDrawingParameters
	{
		public TriangleDrawingParameters(Polyeder polyeder, CoordinateSystem coordinateSystem, Length height, Length thickness)
		{
			// Both reference inputs pass through IsNotNull guards, named after the argument,
			// before being stored; the Length values are structs and cannot be null.
			Polyeder = polyeder.IsNotNull(nameof(polyeder));
			CoordinateSystem = coordinateSystem.IsNotNull(nameof(coordinateSystem));
			Height = height;
			Thickness = thickness;
		}
		public Polyeder Polyeder { get; }
		public CoordinateSystem CoordinateSystem { get; }
		public Length Height { get; }
		public Length Thickness { get; }
	}
}
