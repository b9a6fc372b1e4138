using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Resolvers.Services
{
	/// <summary>
	/// Represents data meant to be supplied to the curve resolver.
	/// </summary>
	public sealed class ResolverData
	{
		/// <summary>
		/// Constructs an instance of <see cref="ResolverData"/>.
		/// </summary>
		/// <param name="nodes">
		/// A list of nodes.
		/// </param>
		/// <param name="segments">
		/// A list of segments.
		/// </param>
		/// <param name="shape">
		/// The geometrical shape of the curve or <see langword="null"/> if unspecified.
		/// </param>
		public ResolverData ( string[] nodes , string[] segments , string shape = null )
		{
			// This constructor leaves the coordinate lists null, so consumers must use Nodes.
			Nodes    = nodes;
			Segments = segments;
			Shape    = shape;
		}

		/// <summary>
		/// Constructs an instance of <see cref="ResolverData"/>.
		/// </summary>
		/// <param name="segments">
		/// A list of segments.
		/// </param>
		/// <param name="shape">
		/// The geometrical shape of the curve or <see langword="null"/> if unspecified.
		/// </param>
		/// <param name="coordinatesX">
		/// The collection of X-Coordinates.
		/// </param>
		/// <param name="coordinatesY">
		/// The collection of Y-Coordinates.
		/// </param>
		/// <param name="coordinatesZ">
		/// The collection of Z-Coordinates.
		/// </param>
		public ResolverData ( string[] segments , 
		                      string shape = null , 
		                      Length?[] coordinatesX = null , 
		                      Length?[] coordinatesY = null , 
		                      Length?[] coordinatesZ = null )
		{
			// This constructor leaves Nodes null, so consumers must rely on the coordinate lists
			// instead. Any of these lists may also be null when omitted.
			Segments     = segments;
			Shape        = shape;
			CoordinatesX = coordinatesX;
			CoordinatesY = coordinatesY;
			CoordinatesZ = coordinatesZ;
		}

		/// <summary>
		/// Gets the list of nodes.
		/// </summary>
		public string[] Nodes { get; }

		/// <summary>
		/// Gets the list of segments.
		/// </summary>
		public string[] Segments { get; }

		/// <summary>
		/// Gets the geometrical shape of the curve.
		/// </summary>
		public string Shape { get; }

		/// <summary>
		/// Gets the X-Coordinate collection.
		/// </summary>
		public Length?[] CoordinatesX { get; }

		/// <summary>
		/// Gets the Y-Coordinate collection.
		/// </summary>
		public Length?[] CoordinatesY { get; }

		/// <summary>
		/// Gets the Z-Coordinate collection.
		/// </summary>
		public Length?[] CoordinatesZ { get; }
	}
}
