/*
 * Turns each curve into an Excel shape descriptor. Input order is kept, so shape i describes curve
 * i.
 */
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Interfaces;
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared
{
	public sealed class ExcelCurveShapeExtractor<TCoordinate> where TCoordinate : class, ICoordinate
	{

		public static IList<ExcelCurveShape> ExtractFromCurves(IReadOnlyList<Curve<TCoordinate>> curves)
		{
			var shapes = new List<ExcelCurveShape>();
			foreach (var curve in curves)
			{
				// A polyline is recorded by its node count, so a polyline with 4 nodes becomes
				// ExcelCurveShape(4). Every other shape is recorded by its geometrical shape
				// value.
				if (curve.GeometricalShape == CurveGeometricalShape.Polyline)
				{
					shapes.Add(new ExcelCurveShape(curve.Nodes.Count));
				}
				else
				{
					shapes.Add(new ExcelCurveShape(curve.GeometricalShape));
				}
			}

			return shapes;
		}
	}
}
