namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using AnalysisDataModel.Enums;
    using AnalysisDataModel.Subtypes.CrossSectionShape;

    using GarveNor.CodeContracts;
    using GarveNor.FluentValidation.Validators;

    using ModelExchanger.Excel.DataAccess.Models.Subtypes.CrossSectionShape;

    /// <summary>
    /// Class for converting <see cref="CompositeProfileDefinition"/> to <see cref="ExcelCompositeShapeDef"/>.
    /// </summary>
    public sealed class AdmDefinitionConverter : IAdmDefinitionConverter
    {
        /// <summary>
        /// Only the clockwise check is used, to decide whether a polygon keeps its material name on
        /// export.
        /// </summary>
        private readonly IPolygonValidator clockWiseChecker;
        private readonly IMapperContext mapperContext;

        public AdmDefinitionConverter(IPolygonValidator clockWiseChecker, IMapperContext mapperContext)
        {
            // Fails at construction rather than on the first conversion if no checker is supplied.
            this.clockWiseChecker = Guard.IsNotNull(clockWiseChecker, nameof(clockWiseChecker));
            this.mapperContext = Guard.IsNotNull(mapperContext, nameof(mapperContext));
        }

        /// <summary>
        /// Convert composite section to excel row collection.
        /// </summary>
        /// <param name="source">Definition of profile.</param>
        /// <returns>Collection of rows in excel file.</returns>
        public ExcelCompositeShapeDef ConvertToExcel(CompositeProfileDefinition source)
        {
            // A missing definition converts to a missing sheet entry instead of throwing, so
            // callers can pass optional sections straight through.
            if (source is null)
            {
                return null;
            }

            return this.ConvertHelp(source);
        }

        private ExcelCompositeShapeDef ConvertHelp(CompositeProfileDefinition source)
        {
            ExcelCompositeShapeDef dest = this.PrepareDestination(source);
            IList<string> materials = new List<string>();
            IList<string> contours = new List<string>();

            // Contours and materials are filled in the same loop, so entry i of each array always
            // describes the same polygon.
            this.ReadDefinition(source, materials, contours);

            dest.PolygonContours = contours.ToArray();
            dest.Materials = materials.ToArray();

            return dest;
        }

        private void ReadDefinition(CompositeProfileDefinition source, IList<string> materials, IList<string> contours)
        {
            foreach (PolygonDefinition element in source.PolygonDefinitions)
            {
                // The contour is written as "x;y|x;y|...", in millimetres for metric workbooks and
                // in inches otherwise, as the workbook reads it back.
                contours.Add(string.Join("|", element.Points.Select(point => this.mapperContext.SystemOfUnits == SystemOfUnits.Metric
                    ? FormattableString.Invariant($"{point.CoordinateX.Millimeters};{point.CoordinateY.Millimeters}")
                    : FormattableString.Invariant($"{point.CoordinateX.Inches};{point.CoordinateY.Inches}"))));
                // The clockwise test runs on the same point order as the exported contour, so the
                // blank material follows the written winding.
                materials.Add(this.CheckMaterialName(element.Points, element.Material.Name));
            }
        }

        private ExcelCompositeShapeDef PrepareDestination(CompositeProfileDefinition source)
        {
            // ConvertToExcel already returns on null, so this guard only matters if the helper is
            // called from elsewhere.
            Guard.IsNotNull(source, nameof(source));
            ExcelCompositeShapeDef result = new ExcelCompositeShapeDef();
            result.Name = source.Name;
            return result;
        }

        /// <summary>
        /// Checks if the points are clockwise. If they are, the material will be empty.
        /// </summary>
        /// <param name="points2D">Points of polygon.</param>
        /// <param name="materialName">Material name.</param>
        /// <returns>Material name if polygon is counterclockwise.</returns>
        private string CheckMaterialName(IReadOnlyList<Point2D> points2D, string materialName)
        {
            // Coordinates are passed as millimetre values; the winding direction does not depend
            // on scale. A clockwise polygon gets an empty name, which the reader treats as "reuse
            // the previous material".
            return this.clockWiseChecker.IsClockwise(points2D.Select(point2D => (point2D.CoordinateX.Millimeters,
                point2D.CoordinateY.Millimeters)).ToList())
                ? string.Empty
                : materialName;
        }
    }
}
