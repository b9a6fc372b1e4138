/*
 * Contract that reads curves out of a spreadsheet object and builds them over coordinates the
 * caller passes in; the coordinate type must be a class.
 */
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared
{
    public interface ICurveExtractor<TCoordinate> where TCoordinate : class, ICoordinate
    {
        IReadOnlyList<Curve<TCoordinate>> ExtractCurvesFromExcel(IExcelObject source, IReadOnlyList<TCoordinate> coordinates);
    }
}
