/*
 * Turns the contour text of a composite shape into a list of 2D points, reading values in the
 * given unit system.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
using System.Collections.Generic;

namespace ModelExchanger.Excel.DataAccess.Implementation.Helpers
{
    public interface IExcelCompositeShapeParser
    {
        IList<Point2D> ReadContour(string contour, SystemOfUnits unitSystem);
    }
}
