/*
 * Writes the curve shapes of an analysis structural member, free action or edge as an array of
 * strings, one per curve, for the Excel model. GetCurves selects the curves or edges of each
 * supported type. Convert then re-wraps them as curves over ICoordinate, so curves on point
 * connections and curves on plain coordinates go through the same loop in Resolve.
 */
using System.Collections.Generic;
using AutoMapper;
using GarveNor.Exceptions;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Interfaces;

namespace ModelExchanger.Excel.Conversion.Implementation.Resolvers
{
	/// <summary>
	/// Provides a resolver for structural members with curve shapes
	/// represented as a string array to be written to the mapped Excel model.
	/// </summary>
	public sealed class StructuralMemberToShapesStringResolver : IValueResolver<object, object, string[]>
	{
		/// <inheritdoc />
		public string[] Resolve ( object source , object destination , string[] destMember , ResolutionContext context )
		{
			var result = new List<string> ( );
			foreach ( Curve<ICoordinate> curve in GetCurves ( source ) )
			{
				string shapeAsString = curve.GeometricalShape.ToString ( );
				// Polylines carry their node count after a hyphen, since the shape name alone does
				// not say how many nodes they span; a polyline through 3 nodes becomes
				// "Polyline-3". Every other shape is written by its name alone.
				result.Add ( curve.GeometricalShape == AnalysisDataModel.Enums.CurveGeometricalShape.Polyline
					             ? $"{shapeAsString}-{curve.Nodes.Count}"
					             : shapeAsString ?? "" );
			}
			
			return result.ToArray ( );
		}

		private IEnumerable<Curve<ICoordinate>> GetCurves ( object source )
		{
			// Curve edges contribute their Segments and the surface types their Edges; an
			// unsupported type throws a ModelExchangerException wrapping a
			// NotImplementedException.
			switch ( source )
			{
				case StructuralCurveMember curveMember :
					return Convert ( curveMember.Curves );
				case StructuralCurveMemberRib curveMemberRib :
					return Convert ( curveMemberRib.Curves );
				case StructuralSurfaceMember surfaceMember :
					return Convert ( surfaceMember.Edges );
				case StructuralSurfaceMemberOpening surfaceOpening :
					return Convert ( surfaceOpening.Edges );
				case StructuralSurfaceMemberRegion surfaceRegion :
					return Convert ( surfaceRegion.Edges );
				case StructuralSurfaceActionFree surfaceActionFree :
					return Convert ( surfaceActionFree.Curves );
				case StructuralCurveActionFree curveMember :
					return Convert ( curveMember.Curves );
				case StructuralCurveEdge curveMember :
					return Convert ( curveMember.Segments );
				default :
					throw new ModelExchangerException (
					                                    $"An error occurred while attempting to retrieve the data from the object for the {nameof ( StructuralMemberToShapesStringResolver )}." ,
					                                    new System.NotImplementedException ( $"Type {source.GetType ( )} is not supported in the {nameof ( StructuralMemberToShapesStringResolver )}" ) );
			}
		}

		/// <summary>
		/// Builds new curves with the same shape and nodes, because a
		/// Curve&lt;StructuralPointConnection&gt; cannot be used directly as a
		/// Curve&lt;ICoordinate&gt;.
		/// </summary>
		private IEnumerable<Curve<ICoordinate>> Convert ( IEnumerable<Curve<StructuralPointConnection>> curves )
		{
			var result = new List<Curve<ICoordinate>> ( );
			foreach ( Curve<StructuralPointConnection> curve in curves )
				result.Add ( new Curve<ICoordinate> ( curve.GeometricalShape , curve.Nodes ) );
			return result;
		}
		
		/// <summary>
		/// Does the same re-wrapping for curves whose nodes are plain coordinates.
		/// </summary>
		private IEnumerable<Curve<ICoordinate>> Convert ( IEnumerable<Curve<Coordinate>> curves )
		{
			var result = new List<Curve<ICoordinate>> ( );
			foreach ( Curve<Coordinate> curve in curves )
				result.Add ( new Curve<ICoordinate> ( curve.GeometricalShape , curve.Nodes ) );
			return result;
		}
	}
}
