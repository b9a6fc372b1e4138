using ModelExchanger.AnalysisDataModel.Enums;
using System;

namespace ModelExchanger.AnalysisDataModel.Extensions
{
	/// <summary>
	/// Methods to extend CurveGeometricalShape enumerable functionality.
	/// </summary>
	[Obsolete]
	public static class CurveGeometricalShapeExtensions
	{
		/// <summary>
		/// Method for returning number of nodes.
		/// </summary>
		/// <param name="shape">Curve exection shape.</param>
		/// <returns>Number of nodes required in order to define Curve.</returns>
		[Obsolete]
		public static int GetNumberOfNodes(this CurveGeometricalShape shape)
		{
			// The value 0 for a polyline and -1 for a spline mark a variable node count rather
			// than a fixed one.
			switch (shape)
			{
				case CurveGeometricalShape.Polyline:
					return 0;

				case CurveGeometricalShape.Line:
				case CurveGeometricalShape.CircleCP:
					return 2;

				case CurveGeometricalShape.Arc3P:
				case CurveGeometricalShape.Circle3P:
				case CurveGeometricalShape.ParaArc:
					return 3;

				case CurveGeometricalShape.Bezier:
					return 4;

				case CurveGeometricalShape.Spline:
					return -1;
			}

			// Enum values not listed above reach this line and throw.
			throw new NotImplementedException($"The shape {shape} is not supported when determining number of nodes required.");
		}
	}
}
