/*
 * Builds a general polygon cross-section from a definition whose Type is "F" and returns null for
 * any other type. Order is 2, against 0 and 1 for the manufactured and parametric repositories.
 * The points from the definition parameters are mirrored in X. If the mirrored outline then winds
 * clockwise by IsClockWise, the points are reversed. The result is wrapped as the only polygon of
 * a General cross-section.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Interfaces;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Repositories
{
    public sealed class AdvanceDesignGeneralCrossSectionRepository : IAdvanceDesignCrossSectionRepository
    {
        public AdvanceDesignStructuralCrossSection FindCrossSectionFromDefinition(AdvanceDesignCrossSectionDefinition definition)
        {
            Guard.IsNotNull(definition, nameof(definition));

            // string.Equals is an ordinal, case-sensitive comparison, so only an upper-case "F"
            // selects this repository; "f" returns null.
            if (!definition.Type.Equals("F"))
            {
                return null;
            }

            return CreateStructuralCrossSection(definition);
        }

        public int Order => 2;

        private IReadOnlyList<Point2D> ProcessPoints(IReadOnlyList<Point2D> points)
        {
            // Mirroring X flips the winding, so orientation is tested only after the transform.
            // Example: (0,0), (1,0), (1,1) become (0,0), (-1,0), (-1,1). That sum is 1, so the
            // points count as clockwise and are reversed.
            IReadOnlyList<Point2D> tPoints = TransformPoints(points);
            if (IsClockWise(tPoints))
            {
                tPoints = ChangeOrientationOfPoints(tPoints);
            }

            return tPoints;
        }

        private AdvanceDesignStructuralCrossSection CreateStructuralCrossSection(AdvanceDesignCrossSectionDefinition definition)
        {
            IReadOnlyList<Point2D> points = ProcessPoints(definition.GetPointsFromParameters());
            // The whole outline goes into a single polygon definition; this repository never
            // yields holes or several polygons.
            IReadOnlyList<AdvanceDesignPolygonDefinition> polygonDefinitions = new List<AdvanceDesignPolygonDefinition>{new AdvanceDesignPolygonDefinition(points)};
            return new AdvanceDesignStructuralCrossSection
            {
                CrossSectionType = CrossSectionType.General,
                PolygonDefinitions = polygonDefinitions
            };
        }

        private IReadOnlyList<Point2D> TransformPoints(IReadOnlyList<Point2D> points)
        {
            List<Point2D> transformedPoints = new List<Point2D>();
            foreach (Point2D point in points)
            {
                // Only X is negated, which mirrors the outline about the Y axis; Y is kept as is.
                transformedPoints.Add(new Point2D(-point.CoordinateX, point.CoordinateY));
            }

            return transformedPoints;
        }

        /// <summary>
        /// Shoelace-style sum over the edges, including the closing edge from last to first; a
        /// positive sum is taken as clockwise. For the points (0,0), (1,0), (1,1) the sum is -1, so
        /// they count as counter-clockwise and are kept.
        /// </summary>
        private bool IsClockWise(IReadOnlyList<Point2D> points)
        {
            double total = 0.0;
            // With no points the loop does not run and the total of 0 counts as not clockwise.
            // With one point, its previous point is itself and the term is 0.
            for (int i = 0; i < points.Count; i++)
            {
                // Adding Count before the modulo keeps the index non-negative: for i = 0 it gives
                // Count - 1, which closes the outline.
                Point2D prevPoint = points[(i + points.Count - 1) % points.Count];
                Point2D currPoint = points[i];
                total += (currPoint.CoordinateX.Value - prevPoint.CoordinateX.Value) * (currPoint.CoordinateY.Value + prevPoint.CoordinateY.Value);
            }

            return total > 0;
        }

        private IReadOnlyList<Point2D> ChangeOrientationOfPoints(IReadOnlyList<Point2D> points)
        {
            // LINQ Reverse builds a new reversed list and leaves the input list unchanged.
            return points.Reverse().ToList();
        }
    }
}
