/*
 * Converts a composite cross-section profile into its Excel form. Each polygon definition becomes
 * one contour of Excel points and one material entry at the same index, so the Materials and
 * PolygonContours arrays stay parallel. The unit system comes from the mapping items and decides
 * whether coordinates are read in millimeters or inches when each polygon's orientation is tested.
 * A polygon found to be clockwise gets an empty material name instead of its material's name.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using GarveNor.CodeContracts;
using GarveNor.FluentValidation.Validators;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
using SAF.DataAccess.Models.Subtypes.CrossSectionShape;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
    public sealed class
        CompositeProfileDefinitionToCompositeShapeDefConverter : ITypeConverter<CompositeProfileDefinition,
            ExcelCompositeShapeDef>
    {
        private readonly IPolygonValidator clockWiseChecker;

        #region ctor

        public
            CompositeProfileDefinitionToCompositeShapeDefConverter(IPolygonValidator clockWiseChecker)
        {
            this.clockWiseChecker = Guard.IsNotNull(clockWiseChecker, nameof(clockWiseChecker));
        }

        #endregion

        public ExcelCompositeShapeDef Convert(
            CompositeProfileDefinition source,
            ExcelCompositeShapeDef destination,
            ResolutionContext context)
        {
            if (source == null) return null;

            // The caller must put a SystemOfUnits value under the "SystemOfUnits" key in the
            // mapping items. A missing key throws on lookup, and a value of another type fails the
            // cast.
            return ConvertHelp(source, (SystemOfUnits) context.Items["SystemOfUnits"]);
        }

        /// <summary>
        /// This is public, so a conversion can run without a ResolutionContext by passing the unit
        /// system directly.
        /// </summary>
        public ExcelCompositeShapeDef ConvertHelp(CompositeProfileDefinition source, SystemOfUnits unitSystem)
        {
            var destination = PrepareDestination(source);

            var materials = new List<string>();

            var contours = new List<ExcelPolygonContour>();
            ReadDefinition(source, materials, contours, unitSystem);

            destination.PolygonContours = contours.ToArray();
            destination.Materials = materials.ToArray();
            return destination;
        }

        private void ReadDefinition(
            CompositeProfileDefinition source,
            IList<string> materials,
            IList<ExcelPolygonContour> contours,
            SystemOfUnits unitSystem)
        {
            foreach (var item in source.PolygonDefinitions)
            {
                // The contour keeps the point coordinates as given. Unit selection only affects
                // the clockwise test below.
                contours.Add(new ExcelPolygonContour(item.Points.Select(point => new ExcelPoint2D(point.CoordinateX,
                    point.CoordinateY)).ToArray()));

                materials.Add(CheckMaterialName(item.Points, item.Material.Name, unitSystem));
            }
        }

        private static ExcelCompositeShapeDef PrepareDestination(
            CompositeProfileDefinition source)
        {
            Guard.IsNotNull(source, nameof(source));

            var destination = new ExcelCompositeShapeDef();
            destination.Name = source.Name;
            return destination;
        }

        private string CheckMaterialName(
            IReadOnlyList<Point2D> points2D,
            string materialName,
            SystemOfUnits unitSystem)
        {
            // Each point becomes an (x, y) tuple in millimeters for Metric and in inches for any
            // other unit system. For example, with Metric a point at 0.1 m, 0.2 m yields (100,
            // 200).
            if (clockWiseChecker.IsClockwise(points2D.Select(point2D => (unitSystem == SystemOfUnits.Metric
                    ? point2D.CoordinateX.Millimeters
                    : point2D.CoordinateX.Inches
                , unitSystem == SystemOfUnits.Metric
                    ? point2D.CoordinateY.Millimeters
                    : point2D.CoordinateY.Inches)).ToList()))
            {
                // Only the material name is blanked; the contour for this polygon is still written
                // at the same index.
                return string.Empty;
            }

            return materialName;
        }
    }
}
