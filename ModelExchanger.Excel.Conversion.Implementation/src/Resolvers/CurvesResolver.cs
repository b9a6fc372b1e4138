/*
 * Turns the node list or coordinate columns of an Excel object into a list of curves, one per
 * shape in the object's shape list. Resolve asks GetData to pick out the node names or the X/Y/Z
 * columns, plus the shapes, from the supported source type. It then builds the coordinate list
 * either by looking the names up in the resolution context or by creating fresh coordinates.
 * Finally it walks the shapes in order: consecutive shapes share their joining node, and the last
 * shape may close back onto the first coordinate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using GarveNor.Exceptions;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Interfaces;
using SAF.DataAccess.Models.Interfaces;
using SAF.DataAccess.Models.Loads;
using SAF.DataAccess.Models.StructuralElements;
using SAF.DataAccess.Models.Subtypes;
using UnitsNet;

using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.Excel.Conversion.Implementation.Resolvers
{
	/// <summary>
	/// Perform the conversion from a list of node names to coordinates.
	/// </summary>
	/// <typeparam name="TCoordinate">
	/// The type of coordinate that is supplied to the <see cref="Curve"/> type arguments.
	/// </typeparam>
	public sealed class CurvesResolver<TCoordinate> :
		IValueResolver<IExcelObject, IAnalysisObject, IReadOnlyList<Curve<TCoordinate>>>
		where TCoordinate : class, ICoordinate
	{
		/// <inheritdoc />
		public IReadOnlyList<Curve<TCoordinate>> Resolve ( IExcelObject source, IAnalysisObject destination, IReadOnlyList<Curve<TCoordinate>> destMember, ResolutionContext context )
		{
			Data data                     = GetData ( source );
			var  curves                   = new List<Curve<TCoordinate>> ( );
			// Node names are looked up as existing coordinates; otherwise new coordinates are
			// built from the three coordinate columns.
			IReadOnlyList<TCoordinate> coordinates = data.HasNodeNames ? GetCoordinates ( data.Nodes, context ) : CreateCoordinates ( data );
			// i is the index in coordinates of the current shape's first node.
			var                        i           = 0;
			foreach ( ExcelCurveShape shape in data.Shapes )
			{
				// A shape starting at i has Count - i nodes left, plus one more if it wraps back
				// to the first node to close the curve; needing more than that cannot be filled.
				// Example: with 4 coordinates and i = 3, a 2-node line passes (4 - 3 + 1 = 2) but
				// a 3-node shape throws.
				if ( ( coordinates.Count - i + 1 ) < shape.NumberOfNodes )
					throw new ModelExchangerException ( "An error occurred while creating a curve" ,
					                                    new FormatException ( $"The shape '{shape.Shape}' requires {shape.NumberOfNodes} nodes, but only {coordinates.Count - i} (if open curve) or {coordinates.Count - i + 1} (if closed curve) are available." ) );
				// When the shape runs past the end, it takes every remaining node and closes onto
				// the first coordinate; the check above makes that exactly NumberOfNodes nodes.
				// Example: coordinates A, B, C, D with four 2-node lines give A-B, B-C, C-D and,
				// at i = 3, D-A.
				TCoordinate[] curveCoordinates = i + shape.NumberOfNodes > coordinates.Count
					                                 ? coordinates.Skip ( i ).Concat ( coordinates.Take ( 1 ) ).ToArray ( )
					                                 : coordinates.Skip ( i ).Take ( shape.NumberOfNodes ).ToArray ( );
				// Advancing by one less than the node count makes the next shape start on this
				// shape's last node, so joined shapes share their end point.
				i += shape.NumberOfNodes - 1;
				// The Excel shape is translated to the analysis model's geometrical shape through
				// the configured mapper.
				var curve = new Curve<TCoordinate> ( context.Mapper.Map<CurveGeometricalShape> ( shape.Shape ) , curveCoordinates );
				curves.Add ( curve );
			}

			return curves;
		}

		/// <summary>
		/// Distinct keeps coordinates that compare equal only once, so the index arithmetic in
		/// Resolve runs over unique nodes and a closing node comes from the wrap-around.
		/// </summary>
		private IReadOnlyList<TCoordinate> GetCoordinates ( string[] names , ResolutionContext context ) { return context.GetItemsFor<TCoordinate> ( names ).Distinct ( ).ToArray ( ); }

		/// <summary>
		/// Builds one coordinate per entry of the X column, named C1, C2 and so on by position. The
		/// Y and Z columns must be at least as long, and every value read must be non-null, since
		/// .Value is taken on each.
		/// </summary>
		private IReadOnlyList<TCoordinate> CreateCoordinates ( Data data )
		{
			var coordinates = new List<Coordinate> ( );
			var size        = data.CoordinatesX.Length;
			for ( var i = 0 ; i < size ; i++ )
			{
				coordinates.Add ( new Coordinate ( $"C{i + 1}" ,
				                                   data.CoordinatesX[i].Value ,
				                                   data.CoordinatesY[i].Value ,
				                                   data.CoordinatesZ[i].Value ) );
			}

			// IReadOnlyList is covariant, so this cast succeeds only when Coordinate is assignable
			// to TCoordinate; for any other coordinate type it throws InvalidCastException at run
			// time.
			return ( IReadOnlyList<TCoordinate> ) ( object ) coordinates;
		}

		/// <summary>
		/// Curve members, ribs and edges supply their segments, surfaces and distributions their
		/// edge shapes, each alongside node names.
		/// </summary>
		private Data GetData ( IExcelObject instance )
		{
			switch ( instance )
			{
				case ExcelStructuralCurveMember curveBeam :
					return new ( curveBeam.Nodes , curveBeam.Segments );

				case ExcelStructuralCurveMemberRib curveMemberRib :
					return new ( curveMemberRib.Nodes , curveMemberRib.Segments );

				case ExcelStructuralCurveEdge curveEdge :
					return new ( curveEdge.Nodes , curveEdge.Segments );

				case ExcelStructuralSurfaceMember surfaceMember :
					return new ( surfaceMember.Nodes , surfaceMember.EdgeShapes );

				case ExcelStructuralSurfaceMemberOpening surfaceMemberOpening :
					return new ( surfaceMemberOpening.Nodes , surfaceMemberOpening.EdgeShapes );

				case ExcelStructuralSurfaceMemberRegion surfaceMemberRegion :
					return new ( surfaceMemberRegion.Nodes , surfaceMemberRegion.EdgeShapes );

				// Free actions carry coordinate columns instead of node names, so they use the
				// coordinate constructor and Resolve creates their coordinates.
				case ExcelStructuralCurveActionFree curveActionFree :
					return new ( curveActionFree.CoordinatesX , curveActionFree.CoordinatesY , curveActionFree.CoordinatesZ , curveActionFree.Segments );

				case ExcelStructuralSurfaceActionFree surfaceActionFree :
					return new ( surfaceActionFree.CoordinatesX , surfaceActionFree.CoordinatesY , surfaceActionFree.CoordinatesZ , surfaceActionFree.EdgeShapes );

				case ExcelStructuralSurfaceActionDistribution surfaceActionDistribution :
					return new ( surfaceActionDistribution.Nodes , surfaceActionDistribution.Edges );

				// Any other source type is rejected, with the unsupported type's name in the inner
				// exception.
				default :
					throw new ModelExchangerException ( "An error occurred while trying to convert curve data" ,
					                                    new NotSupportedException ( $"The type '{instance.GetType ( )}' is not supported by {nameof ( CurvesResolver <TCoordinate> )}." ) );
			}
		}

		/// <summary>
		/// Holds either node names or three coordinate columns; HasNodeNames records which
		/// constructor was used and so which properties are filled.
		/// </summary>
		private class Data
		{
			public Data ( string[] nodes , ExcelCurveShape[] shapes )
			{
				HasNodeNames = true;
				Nodes        = nodes;
				Shapes       = shapes;
			}

			public Data ( Length?[] coordinatesX , Length?[] coordinatesY , Length?[] coordinatesZ , ExcelCurveShape[] shapes )
			{
				HasNodeNames = false;
				Shapes       = shapes;

				CoordinatesX = coordinatesX;
				CoordinatesY = coordinatesY;
				CoordinatesZ = coordinatesZ;
			}

			/// <summary>
			/// Gets a value which tells whether the <see cref="Data"/> has node names.
			/// </summary>
			public bool HasNodeNames { get; }

			/// <summary>
			/// Gets or sets the list of node names.
			/// </summary>
			public string[] Nodes { get; set; }

			/// <summary>
			/// Gets or sets the list of curve shapes.
			/// </summary>
			public ExcelCurveShape[] Shapes { get; set; }

			/// <summary>
			/// Gets or sets the list of X-Coordinates (if <see cref="HasNodeNames"/> is <see langword="false"/>).
			/// </summary>
			public Length? [] CoordinatesX { get; set; }

			/// <summary>
			/// Gets or sets the list of Y-Coordinates (if <see cref="HasNodeNames"/> is <see langword="false"/>).
			/// </summary>
			public Length? [] CoordinatesY { get; set; }

			/// <summary>
			/// Gets or sets the list of Z-Coordinates (if <see cref="HasNodeNames"/> is <see langword="false"/>).
			/// </summary>
			public Length? [] CoordinatesZ { get; set; }
		}
	}
}
