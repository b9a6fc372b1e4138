using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Extensions
{
	/// <summary>
	/// Contains helper methods for instances of types implementing ICoordinate interface.
	/// </summary>
	public static class ICoordinateExtensions
	{
		#region Public Extensions

		/// <summary>
		/// Calculate cross product of the current vector with the parameter.
		/// If the current vector is not always right-hand oriented, this cross product calculation will not work.
		/// </summary>
		/// <param name="current">The current vector.</param>
		/// <param name="other">The other vector.</param>
		/// <returns>Instance of Coordinate containing result of the cross product operation.</returns>
		/// <exception cref="NullReferenceException">One of the parameters is null.</exception>
		public static Coordinate CrossProduct(this ICoordinate current, ICoordinate other)
		{
			Guard.IsNotNull(current, nameof(current));
			Guard.IsNotNull(other, nameof(other));

			// This is the standard right-handed formula on meter values. For example, (1,0,0) ×
			// (0,1,0) = (0,0,1).
			var newX = current.Y.Meters * other.Z.Meters - current.Z.Meters * other.Y.Meters;
			var newY = current.Z.Meters * other.X.Meters - current.X.Meters * other.Z.Meters;
			var newZ = current.X.Meters * other.Y.Meters - current.Y.Meters * other.X.Meters;

			// The name includes the current UTC time to the second, so two identical calls give
			// different names unless they run in the same second.
			return new Coordinate(
				string.Format("CrossProduct_{0}_{1}_{2:yyyyMMddHHmmss}", current.Name, other.Name, DateTime.UtcNow),
				Length.FromMeters(newX), Length.FromMeters(newY), Length.FromMeters(newZ));
		}

		/// <summary>
		/// Calculate the magnitude of the vector coordinate represent.
		/// </summary>
		/// <param name="current">The current vector.</param>
		/// <returns>The magnitude of the current vector in meters.</returns>
		/// <exception cref="NullReferenceException">The current vector is null.</exception>
		public static Length Magnitude(this ICoordinate current)
		{
			Guard.IsNotNull(current, nameof(current));

			// These are the squared components, despite the "sqrt" variable names. For example,
			// (3,4,0) gives 9 + 16, and the result is 5 m.
			var sqrtX = Math.Pow(current.X.Meters, 2);
			var sqrtY = Math.Pow(current.Y.Meters, 2);
			var sqrtZ = Math.Pow(current.Z.Meters, 2);

			return Length.FromMeters(Math.Sqrt(sqrtX + sqrtY + sqrtZ));
		}

		#endregion

		#region Public Extensions: Geometry conversion

		/// <summary>
		/// Convert ICoordinate into Geometry Point structure.
		/// </summary>
		/// <param name="coordinate">Coordinate to be converted.</param>
		/// <returns>Converted Point structure.</returns>
		public static Point ToGeometryPoint(this ICoordinate coordinate)
		{
			Guard.IsNotNull(coordinate, nameof(coordinate));

			return new Infrastructure.Geometry.Point(coordinate.X, coordinate.Y, coordinate.Z);
		}

		/// <summary>
		/// Convert ICoordinates into Geometry Points.
		/// </summary>
		/// <param name="coordinates">Enumerable collection of coordinates to be converters.</param>
		/// <returns>Converted coordinates in the form of Points.</returns>
		public static IEnumerable<Point> ToGeometryPoint(this IEnumerable<ICoordinate> coordinates)
		{
			Guard.IsNotNull(coordinates, nameof(coordinates));

			// ToList evaluates every point immediately, so a null element throws here rather than
			// later.
			return coordinates.Select(coordinate => coordinate.ToGeometryPoint()).ToList();
		}

		#endregion
	}
}
