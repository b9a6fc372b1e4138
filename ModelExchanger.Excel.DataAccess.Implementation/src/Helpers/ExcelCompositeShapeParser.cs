/*
 * Turns a contour string into a list of 2D points in millimetres. ReadContour removes every space,
 * splits the text on '|' and sends each fragment to ReadPoint2D. ReadPoint2D splits a fragment on
 * ';' into two coordinates and converts each one with the inherited ParseStringToLengthMilimeters,
 * using the given unit system.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Helpers
{
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
    using GarveNor.CodeContracts;
    using ModelExchanger.Shared.Implementation.Parsers;
    using System;
    using System.Collections.Generic;

    /// <summary>
    ///  CrossSectionShapeParser
    /// </summary>
    public sealed class ExcelCompositeShapeParser : ParserBase, IExcelCompositeShapeParser
    {
        /// <inheritdoc />
        public IList<Point2D> ReadContour(string contour, SystemOfUnits unitSystem)
        {
            Guard.IsNotNullOrWhiteSpace(contour, nameof(contour));
            Guard.IsDefined(unitSystem, nameof(unitSystem));

            IList<Point2D> points = new List<Point2D>();

            // For example, "0;0 | 100;0 | 100;50" becomes "0;0|100;0|100;50" and then three
            // fragments, giving three points. A trailing '|' leaves an empty fragment, which then
            // meets ReadPoint2D's whitespace guard.
            var fragments = contour.Replace(" ", "")
                .Split(new[] { '|' });

            Guard.IsTrue<ArgumentException>(fragments.Length >= 3, "Invalid contour minimal points needed are 3 !");
            for (int i = 0; i < fragments.Length; i++)
            {
                points.Add(ReadPoint2D(fragments[i], unitSystem));
            }

            return points;
        }

        /// <inheritdoc />
        public Point2D ReadPoint2D(string point2D, SystemOfUnits unitSystem)
        {
            Guard.IsNotNullOrWhiteSpace(point2D, nameof(point2D));
            Guard.IsDefined(unitSystem, nameof(unitSystem));

            // Spaces are not removed here, so a direct caller gets the raw text.
            var fragments = point2D.Split(new[] { ';' });

            // "1" and "1;2;3" both fail this check, because only exactly two fragments are
            // accepted.
            Guard.IsTrue<ArgumentException>(fragments.Length == 2, "Invalid 2D point !");

            return new Point2D(ParseStringToLengthMilimeters(fragments[0], unitSystem),
                               ParseStringToLengthMilimeters(fragments[1], unitSystem));
        }
    }
}
