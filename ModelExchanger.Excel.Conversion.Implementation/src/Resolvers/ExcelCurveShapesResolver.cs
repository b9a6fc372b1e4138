using System.Collections.Generic;
using AutoMapper;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Interfaces;
using SAF.DataAccess.Models.Enums;
using SAF.DataAccess.Models.Interfaces;
using SAF.DataAccess.Models.Subtypes;
using SAF.DataAccess.Models.StructuralElements;
using SAF.DataAccess.Models.Loads;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.Excel.Conversion.Implementation.Resolvers
{
	/// <summary>
	/// Perform the conversion from a list of shapes to a list of excel curve shapes.
	/// </summary>
	public sealed class ExcelCurveShapesResolver<TCoordinate> : IMemberValueResolver<IAnalysisObject, IExcelObject, IReadOnlyList<Curve<TCoordinate>>, ExcelCurveShape[]>
		where TCoordinate : class, ICoordinate
	{
		/// <inheritdoc />
		public ExcelCurveShape[] Resolve ( IAnalysisObject source, IExcelObject destination, IReadOnlyList<Curve<TCoordinate>> sourceMember, ExcelCurveShape[] destMember, ResolutionContext context )
		{
			var result = new List<ExcelCurveShape> ( );
			foreach ( Curve<TCoordinate> curve in sourceMember )
			{
				// A spline is written with its node count because its shape alone does not say
				// how many nodes it spans. Every other shape is mapped by its kind.
				result.Add ( curve.GeometricalShape != CurveGeometricalShape.Spline 
					             ? new ExcelCurveShape ( context.Mapper.Map<ExcelCurveGeometricalShape> ( curve.GeometricalShape ) ) 
					             : new ExcelCurveShape ( context.Mapper.Map<ExcelCurveGeometricalShape> ( curve.GeometricalShape ) , curve.Nodes.Count ) );
			}

			return result.ToArray ( );
		}
	}
}
