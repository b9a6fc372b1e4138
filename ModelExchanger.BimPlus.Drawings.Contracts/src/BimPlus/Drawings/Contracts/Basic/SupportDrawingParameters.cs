/*
 * Holds, read-only, the inputs for drawing a support: a polyeder, an origin coordinate system and
 * a constraint type for translation and rotation on each axis.
 */
using Infrastructure.Geometry;
using Infrastructure.Geometry.Enums;

namespace ModelExchanger.BimPlus.Drawings.Contracts.Basic
{
	public class SupportDrawingParameters : IDrawingParameters
	{
		/// <summary>
		/// Parameters alternate translation and rotation per axis, X then Y then Z, so positional
		/// callers must keep that order; values are stored unchecked.
		/// </summary>
		public SupportDrawingParameters(Polyeder polyeder, CoordinateSystem origin, ConstraintType translationX, ConstraintType rotationX, ConstraintType translationY, ConstraintType rotationY, ConstraintType translationZ, ConstraintType rotationZ)
		{
			Origin = origin;
			Polyeder = polyeder;
			TranslationX = translationX;
			RotationX = rotationX;
			TranslationY = translationY;
			RotationY = rotationY;
			TranslationZ = translationZ;
			RotationZ = rotationZ;
		}
		
		public CoordinateSystem Origin { get; }
		public Polyeder Polyeder { get; }
		public ConstraintType TranslationX { get; }
		public ConstraintType RotationX { get; }
		public ConstraintType TranslationY { get; }
		public ConstraintType RotationY { get; }
		public ConstraintType TranslationZ { get; }
		public ConstraintType RotationZ { get; }
	}
}
