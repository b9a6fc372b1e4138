using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.AnalysisDataModel.Extensions
{
	/// <summary>
	/// Contains helper methods that can be applied on a curve.
	/// </summary>
	public static class CurveExtensions
	{
		/// <summary>
		/// Gets the shapes without support for area calculation.
		/// </summary>
		public static ISet<CurveGeometricalShape> AreaCalculationNoSupport { get; } = new HashSet<CurveGeometricalShape>
		{
			CurveGeometricalShape.Spline,
			CurveGeometricalShape.Bezier,
			CurveGeometricalShape.ParaArc
		};

		/// <summary>
		/// Gets the shapes without support for length calculation.
		/// </summary>
		public static ISet<CurveGeometricalShape> LengthCalculationNoSupport { get; } = new HashSet<CurveGeometricalShape>
		{
			CurveGeometricalShape.Spline,
			CurveGeometricalShape.Bezier,
			CurveGeometricalShape.ParaArc,
			CurveGeometricalShape.Arc3P
		};
		/// <summary>
		/// Gets the string list of node names from the specified curves.
		/// </summary>
		/// <typeparam name="TCoordinate">The type of the coordinate.</typeparam>
		/// <param name="curves">The curves.</param>
		/// <param name="separator">The separator.</param>
		/// <returns>List of node names.</returns>
		public static string GetNodesListFromCurves<TCoordinate>(this IEnumerable<Curve<TCoordinate>> curves, char separator = ';')
			where TCoordinate : class, ICoordinate
		{
			// Curves are joined end to start, so each shared junction node is listed once and a
			// closed loop does not repeat its starting node at the end.
			return GetNodesListFromCurvesInternal(curves, node => node.Name, separator);
		}

		/// <summary>
		/// Gets the list of coordinate values from the curve collection using the specified getter function.
		/// </summary>
		/// <param name="curves">The curves.</param>
		/// <param name="getterFunc">The getter function.</param>
		/// <param name="separator">The separator.</param>
		/// <returns>String containing the list of coordinate values from the curve.</returns>
		public static string GetListCoordinatesFromCurve(this IEnumerable<Curve<Coordinate>> curves, Func<Coordinate, double> getterFunc, char separator = ';')
		{
			// Invariant culture keeps the decimal point independent of the machine locale, so the
			// string can be split back on the separator without ambiguity.
			return GetNodesListFromCurvesInternal(curves, node => getterFunc(node).ToString(CultureInfo.InvariantCulture), separator);
		}

		/// <summary>
		/// Gets the string list of node names from the specified curves.
		/// </summary>
		/// <param name="curves">The curves.</param>
		/// <returns>List of node names.</returns>
		public static string[] GetNodesNamesListFromCurves(this IEnumerable<Curve<StructuralPointConnection>> curves)
		{
			var nodeIds = new List<string>();

			// Common objects setup
			var processingData = new CurveExtensionsProcessingData<StructuralPointConnection>(curves, input => input.Name);

			// process curves
			foreach (var curve in processingData.Curves)
			{
				// The same node filter as ProcessCurve is applied here, so the names line up one
				// to one with the coordinate lists.
				for (var nodeIndex = 0; nodeIndex < curve.Nodes.Count; nodeIndex++)
				{
					var node = curve.Nodes[nodeIndex];
					// The end node of each curve is skipped because it is the start node of the
					// next curve; only the end node of the last curve is allowed through.
					if (!ReferenceEquals(node, curve.NodeEnd) || ReferenceEquals(node, processingData.FinalNode))
					{
						// When the chain is closed and has several curves, the final node is the
						// first curve's start node, so it is kept only at index 0 and is not
						// repeated at the end. For example, a triangle A-B, B-C, C-A gives A, B,
						// C.
						if (!processingData.IsClosedShape || processingData.IsSingleCurve || !ReferenceEquals(node, processingData.FinalNode) || nodeIndex <= 0)
						{
							nodeIds.Add(node.Name);
						}
					}
				}
			}

			// An empty input throws inside the processing data when FinalNode calls Last() on an
			// empty array.
			return nodeIds.ToArray();
		}

		/// <summary>
		/// Gets the list of coordinate values from the curve collection using the specified getter function.
		/// </summary>
		/// <param name="curves">The curves.</param>
		/// <param name="getterFunc">The getter function.</param>
		/// <returns>Array containing the coordinate values from the curve.</returns>
		public static Length[] GetListCoordinatesFromCurve(this IEnumerable<Curve<Coordinate>> curves, Func<Coordinate, Length> getterFunc)
		{
			return GetNodesListFromCurvesInternal(curves, getterFunc);
		}

		/// <summary>
		/// Gets the flatten list of coordinates from curves preserving their order.
		/// </summary>
		/// <typeparam name="TCoordinate">The type of the coordinate.</typeparam>
		/// <param name="curves">The curves.</param>
		/// <returns>IEnumerable of TCoordinate.</returns>
		public static IEnumerable<TCoordinate> GetFlattenListCoordinatesFromCurve<TCoordinate>(this IEnumerable<Curve<TCoordinate>> curves)
			 where TCoordinate : class, ICoordinate
		{
			IList<TCoordinate> result = new List<TCoordinate>();

			// The value getter and separator are not used here, because only the node objects are
			// collected.
			var processingData = new CurveExtensionsProcessingData<TCoordinate>(
				Guard.IsNotNull(curves, nameof(curves)), null, ' ');

			// process curves
			ProcessElements(processingData, result);

			return result;
		}

		#region Private Methods

		/// <summary>
		/// Processes the elements.
		/// </summary>
		/// <typeparam name="TCoordinate">The type of the coordinate.</typeparam>
		/// <param name="processingData">The processing data.</param>
		/// <param name="result">The result.</param>
		private static void ProcessElements<TCoordinate>(CurveExtensionsProcessingData<TCoordinate> processingData, IList<TCoordinate> result)
			where TCoordinate : class, ICoordinate
		{
			// The same filter as ProcessCurve is used, but it counts the nodes actually added to
			// the current curve instead of using the raw index. A closed final node therefore
			// passes only when it is the first node added for that curve.
			foreach (var curve in processingData.Curves)
			{
				var count = 0;
				foreach (var node in curve.Nodes)
				{
					if (!ReferenceEquals(node, curve.NodeEnd) || ReferenceEquals(node, processingData.FinalNode))
					{
						if (!processingData.IsClosedShape || processingData.IsSingleCurve || !ReferenceEquals(node, processingData.FinalNode) || count <= 0)
						{
							result.Add(node);

							count++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the all nodes list from nodes curve in string format, using specified function of getting the value from coordinate.
		/// </summary>
		/// <typeparam name="TCoordinate">The type of the coordinate.</typeparam>
		/// <param name="curves">The curves.</param>
		/// <param name="getValueFromCoordinate">The function which returns the string representation of coordinate.</param>
		/// <param name="separator">The separator.</param>
		/// <returns>String with all nodes from the curves separated with the specified separator.</returns>
		private static string GetNodesListFromCurvesInternal<TCoordinate>(IEnumerable<Curve<TCoordinate>> curves, Func<TCoordinate, string> getValueFromCoordinate, char separator)
			where TCoordinate : class, ICoordinate
		{
			// Every value is followed by the separator, and the trailing one is trimmed at the
			// end.
			var result = new StringBuilder();

			var processingData = new CurveExtensionsProcessingData<TCoordinate>(
				curves, getValueFromCoordinate, separator);

			foreach (var curve in processingData.Curves)
			{
				ProcessCurve(result, curve, processingData);
			}

			// TrimEnd removes every trailing separator, not just one, so if the last value itself
			// ends with the separator character, that character is lost too.
			return result
				.ToString()
				.TrimEnd(separator);
		}

		/// <summary>
		/// Gets the all nodes list from nodes curve in length unit format, using specified function of getting the value from coordinate.
		/// </summary>
		/// <typeparam name="TCoordinate">The type of the coordinate.</typeparam>
		/// <param name="curves">The curves.</param>
		/// <param name="getValueFromCoordinate">The function returning the coordinate.</param>
		/// <returns>Array of curve coordinate values.</returns>
		private static Length[] GetNodesListFromCurvesInternal<TCoordinate>(IEnumerable<Curve<TCoordinate>> curves, Func<TCoordinate, Length> getValueFromCoordinate)
			where TCoordinate : class, ICoordinate
		{
			var result = new List<Length>();

			var processingData = new CurveExtensionsProcessingData<TCoordinate>(
				curves, getValueFromCoordinate);

			foreach (var curve in processingData.Curves)
			{
				ProcessCurve(result, curve, processingData);
			}

			return result.ToArray();
		}

		/// <summary>
		/// Processes the curve.
		/// </summary>
		/// <typeparam name="TCoordinate">The type of the coordinate.</typeparam>
		/// <param name="result">The result.</param>
		/// <param name="curve">The curve.</param>
		/// <param name="processingData">The processing data.</param>
		private static void ProcessCurve<TCoordinate>(StringBuilder result, Curve<TCoordinate> curve, CurveExtensionsProcessingData<TCoordinate> processingData)
			where TCoordinate : class, ICoordinate
		{
			for (var nodeIndex = 0; nodeIndex < curve.Nodes.Count; nodeIndex++)
			{
				var node = curve.Nodes[nodeIndex];

				if (!ReferenceEquals(node, curve.NodeEnd) || ReferenceEquals(node, processingData.FinalNode))
				{
					if (!processingData.IsClosedShape || processingData.IsSingleCurve || !ReferenceEquals(node, processingData.FinalNode) || nodeIndex <= 0)
					{
						// A string-mode processing data instance is required here, because
						// GetValueFromCoordinate is null when the Length constructor was used.
						result.Append($"{processingData.GetValueFromCoordinate(node)}{processingData.Separator}");
					}
				}
			}
		}

		/// <summary>
		/// Processes the curve.
		/// </summary>
		/// <typeparam name="TCoordinate">The type of the coordinate.</typeparam>
		/// <param name="result">The result.</param>
		/// <param name="curve">The curve.</param>
		/// <param name="processingData">The processing data.</param>
		private static void ProcessCurve<TCoordinate>(List<Length> result, Curve<TCoordinate> curve, CurveExtensionsProcessingData<TCoordinate> processingData)
			where TCoordinate : class, ICoordinate
		{
			for (var nodeIndex = 0; nodeIndex < curve.Nodes.Count; nodeIndex++)
			{
				var node = curve.Nodes[nodeIndex];

				if (!ReferenceEquals(node, curve.NodeEnd) || ReferenceEquals(node, processingData.FinalNode))
				{
					if (!processingData.IsClosedShape || processingData.IsSingleCurve || !ReferenceEquals(node, processingData.FinalNode) || nodeIndex <= 0)
					{
						// A Length-mode processing data instance is required here, because
						// GetLengthValueFromCoordinate is only set by the Length constructor.
						result.Add(processingData.GetLengthValueFromCoordinate(node));
					}
				}
			}
		}

		/// <summary>
		/// Retrieves the list of shape types from curve geometry as separated string.
		/// </summary>
		/// <typeparam name="TCoordinate">The type of the coordinate.</typeparam>
		/// <param name="curves">The curves.</param>
		/// <param name="separator">The separator.</param>
		/// <returns>String containing list of shape types from curve geometry separated using given separator.</returns>
		public static string GetShapesListFromCurves<TCoordinate>(this IEnumerable<Curve<TCoordinate>> curves, char separator = ';')
			where TCoordinate : class, ICoordinate
		{
			var stringBuilder = new StringBuilder();

			foreach (var curve in curves)
			{
				// A spline is written with its node count, for example "Spline-5", because its
				// shape alone does not give its number of nodes. Other shapes are written by name
				// only.
				stringBuilder.Append(curve.GeometricalShape != CurveGeometricalShape.Spline
					? $"{curve.GeometricalShape}{separator}"
					: $"{curve.GeometricalShape}-{curve.Nodes.Count()}{separator}");
			}

			return stringBuilder
				.ToString()
				.TrimEnd(separator);
		}

		/// <summary>
		/// Calculates area of given curves. Use this method only if you know that these curves form one closed area.
		/// </summary>
		/// <typeparam name="TCoordinate">Type of the coordinate.</typeparam>
		/// <param name="curves">Curves forming a closed area.</param>
		/// <returns>Calculated area.</returns>
		public static Area CalculateArea<TCoordinate>(this IEnumerable<Curve<TCoordinate>> curves)
			where TCoordinate : class, ICoordinate
		{
			Guard.IsNotNull(curves, nameof(curves));

			// If any curve has a shape from the unsupported set, the result for the whole set is
			// zero area rather than a partial sum.
			if (curves.Any(item => AreaCalculationNoSupport.Contains(item.GeometricalShape)))
			{
				return new Area(0.0, AreaUnit.SquareMeter);
			}

			// The curves are handed to the loop in their given order, so they must already be
			// chained end to start and closed.
			var geometryCurves = curves.Select(x => x.ToGeometryCurve()).ToArray();
			var figure = new Infrastructure.Geometry.Loop(geometryCurves);

			return figure.Area();
		}

		/// <summary>
		/// Calculates length of given curves.
		/// </summary>
		/// <typeparam name="TCoordinate">Type of the coordinate.</typeparam>
		/// <param name="curves">Curves.</param>
		/// <returns>Calculated length.</returns>
		public static Length CalculateLength<TCoordinate>(this IEnumerable<Curve<TCoordinate>> curves)
			where TCoordinate : class, ICoordinate
		{
			Guard.IsNotNull(curves, nameof(curves));
			// An empty input is rejected here, unlike CalculateArea, which does not check the
			// count.
			Guard.HasAtLeastNElements(curves, 1, nameof(curves));

			var length = Length.Zero;

			// If any curve is unsupported, the result is zero length for the whole set, not the
			// length of the remaining curves.
			if (curves.Any(item => LengthCalculationNoSupport.Contains(item.GeometricalShape)))
			{
				return length;
			}

			foreach (var curve in curves)
			{
				var geometryCurve = curve.ToGeometryCurve();
				// Length() is read as meters.
				length += Length.FromMeters(geometryCurve.Length());
			}

			return length;
		}

		/// <summary>
		/// To geometry curve.
		/// </summary>
		/// <typeparam name="TCoordinate">Type of the coordinate.</typeparam>
		/// <param name="curve">Curve.</param>
		/// <returns>Curve of geometry type.</returns>
		public static Infrastructure.Geometry.Curves.Curve ToGeometryCurve<TCoordinate>(this Curve<TCoordinate> curve)
			where TCoordinate : class, ICoordinate
		{
			// The point order follows the node order, which the constructors below depend on for
			// each shape.
			var points = curve.Nodes.ToGeometryPoint();

			switch (curve.GeometricalShape)
			{
				case CurveGeometricalShape.Arc3P:
					return new Infrastructure.Geometry.Curves.CircularArc(points);
				case CurveGeometricalShape.CircleCP:
					return new Infrastructure.Geometry.Curves.CircleCenterPoint(points);
				case CurveGeometricalShape.Circle3P:
					return new Infrastructure.Geometry.Curves.Circle3Points(points);
				case CurveGeometricalShape.Line:
				case CurveGeometricalShape.Polyline:
				// Any shape not listed falls back to a straight line through the nodes.
				default:
					return new Infrastructure.Geometry.Curves.Line(points);
			}
		}

		/// <summary>
		/// Auxiliary class for intermediate curve calculations and processing.
		/// </summary>
		/// <typeparam name="TCoordinate">Type of the coordinate.</typeparam>
		private sealed class CurveExtensionsProcessingData<TCoordinate>
			where TCoordinate : class, ICoordinate
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="CurveExtensionsProcessingData{TCoordinate}" /> class with string to be returned.
			/// </summary>
			/// <param name="curves">The curves.</param>
			/// <param name="getValueFromCoordinate">The function which given coordinate, returns string representation of the coordinate.</param>
			/// <param name="separator">Value separator of listed coordinates.</param>
			public CurveExtensionsProcessingData(IEnumerable<Curve<TCoordinate>> curves, Func<TCoordinate, string> getValueFromCoordinate, char separator = ';')
			{
				// The curves are materialised once, so First, Last and Length do not enumerate the
				// source again.
				Curves = curves.ToArray();
				GetValueFromCoordinate = getValueFromCoordinate;
				Separator = separator;
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="CurveExtensionsProcessingData{TCoordinate}"/> class with Length to be returned.
			/// </summary>
			/// <param name="curves">The curves.</param>
			/// <param name="getValueFromCoordinate">The get value from coordinate.</param>
			public CurveExtensionsProcessingData(IEnumerable<Curve<TCoordinate>> curves, Func<TCoordinate, Length> getValueFromCoordinate)
			{
				Curves = curves.ToArray();
				GetLengthValueFromCoordinate = getValueFromCoordinate;
			}

			/// <summary>
			/// Gets the curves.
			/// </summary>
			/// <value>The curves.</value>
			public Curve<TCoordinate>[] Curves { get; }

			/// <summary>
			/// Gets the initial node.
			/// </summary>
			/// <value>The initial node.</value>
			public TCoordinate InitialNode
			{
				get { return Curves.First().NodeStart; }
			}

			/// <summary>
			/// Gets the final node.
			/// </summary>
			/// <value>The final node.</value>
			public TCoordinate FinalNode
			{
				get { return Curves.Last().NodeEnd; }
			}

			/// <summary>
			/// Gets a value indicating whether this instance is closed shape.
			/// </summary>
			/// <value><c>true</c> if this instance is closed shape; otherwise, <c>false</c>.</value>
			public bool IsClosedShape
			{
				// Closure is based on reference identity: a loop whose last node is an equal but
				// distinct object counts as open.
				get { return ReferenceEquals(InitialNode, FinalNode); }
			}

			/// <summary>
			/// Gets a value indicating whether this instance is single curve.
			/// </summary>
			/// <value><c>true</c> if this instance is single curve; otherwise, <c>false</c>.</value>
			public bool IsSingleCurve
			{
				get { return Curves.Length == 1; }
			}

			/// <summary>
			/// Gets the get value from coordinate.
			/// </summary>
			/// <value>The get value from coordinate.</value>
			public Func<TCoordinate, string> GetValueFromCoordinate { get; }

			/// <summary>
			/// Gets the get length value from coordinate.
			/// </summary>
			/// <value>The get length value from coordinate.</value>
			public Func<TCoordinate, Length> GetLengthValueFromCoordinate { get; }

			/// <summary>
			/// Gets the separator.
			/// </summary>
			/// <value>The separator.</value>
			public char Separator { get; }
		}

		#endregion
	}
}
