/*
 * Decides whether a collection of curves can outline a surface. IsValid accepts collections of
 * curves over StructuralPointConnection, Coordinate or ICoordinate and hands them to the generic
 * CheckCurves; null or any other type fails. CheckCurves branches on the edge count. A single edge
 * must be a circle or spline shape. Two edges must form an allowed pair from circlePartWithFinish.
 * Circles are rejected whenever there is more than one edge. CheckSingleEdge holds the required
 * node count for each shape and is applied on every path.
 */
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Interfaces;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators
{
    public sealed class EdgesValidator<TObject, TValue> : AnalysisObjectPropertyValidator<TObject, TValue>, IAnalysisObjectPropertyValidator
    {
        #region Fields

        /// <summary>
        /// Maps the shape of the first edge to the shapes allowed as the second edge of a two-edge
        /// outline. Circle shapes and Polyline are not keys, so any pair that starts with them
        /// fails.
        /// </summary>
        private IDictionary<CurveGeometricalShape, ISet<CurveGeometricalShape>> circlePartWithFinish = new Dictionary<CurveGeometricalShape, ISet<CurveGeometricalShape>>();

        #endregion

        #region Constructors

        public EdgesValidator()
            : base("The edges that define a surface should consist out of at least 3 non-Spline / non-Circle shapes or at least 1 Spline shape with at least 3 nodes, 1 CircleCP shape with 2 nodes or 1 Circle3P shape with 3 nodes")
        {
            // For a curved first edge, the second edge may be any curved shape or a Line.
            var completers = new HashSet<CurveGeometricalShape> { CurveGeometricalShape.Arc3P, CurveGeometricalShape.Line, CurveGeometricalShape.Bezier, CurveGeometricalShape.ParaArc, CurveGeometricalShape.Spline };
            circlePartWithFinish.Add(CurveGeometricalShape.Arc3P, completers);
            circlePartWithFinish.Add(CurveGeometricalShape.Bezier, completers);
            circlePartWithFinish.Add(CurveGeometricalShape.ParaArc, completers);
            circlePartWithFinish.Add(CurveGeometricalShape.Spline, completers);

            // completers2 lacks Line, so a Line followed by another Line fails, while a Line
            // followed by any curved shape is allowed.
            var completers2 = new HashSet<CurveGeometricalShape> { CurveGeometricalShape.Arc3P, CurveGeometricalShape.Bezier, CurveGeometricalShape.ParaArc, CurveGeometricalShape.Spline };
            circlePartWithFinish.Add(CurveGeometricalShape.Line, completers2);
        }

        #endregion

        #region Public Properties

        public override string Name => nameof(EdgesValidator<TObject, TValue>);

        #endregion

        #region Public Methods

        public override bool IsValid(ValidationContext<TObject> context, TValue propertyValue)
        {
            if (propertyValue == null)
            {
                return false;
            }
            // Each supported element type gets its own pattern, because the generic CheckCurves
            // needs a concrete coordinate type.
            if (propertyValue is IReadOnlyCollection<Curve<StructuralPointConnection>> connectionEdges)
            {
                return CheckCurves(connectionEdges);
            }
            if (propertyValue is IReadOnlyCollection<Curve<Coordinate>> coordinateEdges)
            {
                return CheckCurves(coordinateEdges);
            }
            if (propertyValue is IReadOnlyCollection<Curve<ICoordinate>> icoordinateEdges)
            {
                return CheckCurves(icoordinateEdges);
            }
            return false;
        }

        private bool CheckCurves<TCoordinate>(IReadOnlyCollection<Curve<TCoordinate>> value) where TCoordinate : class, ICoordinate
        {
            // Example: a single CircleCP with 2 nodes passes both checks. A single Line fails in
            // CheckOneEdge, whatever its node count.
            if (value.Count == 1)
            {
                return CheckOneEdge(value.First()) && CheckSingleEdge(value.First());
            }
            if (value.Count > 1)
            {
                // A circle already closes by itself, so it cannot appear in an outline made of two
                // or more edges.
                if (value.Any(edge => edge.GeometricalShape == CurveGeometricalShape.Circle3P || edge.GeometricalShape == CurveGeometricalShape.CircleCP))
                {
                    return false;
                }
            }
            if (value.Count == 2)
            {
                return IsValidTwoEdge(value);
            }
            // This handles three or more edges. An empty collection also reaches this line, and
            // All returns true for it, so an empty collection passes.
            return value.All(edge => CheckSingleEdge(edge));
        }

        /// <summary>
        /// Order matters because the pair is looked up as (first, last). Arc3P then Line passes,
        /// Line then Arc3P passes, and Line then Line fails.
        /// </summary>
        private bool IsValidTwoEdge<TCoordinate>(IReadOnlyCollection<Curve<TCoordinate>> value)
            where TCoordinate : class, ICoordinate
        {
            var firstShape = value.First().GeometricalShape;
            var secondShape = value.Last().GeometricalShape;
            var checkCompletion = circlePartWithFinish.ContainsKey(firstShape) && circlePartWithFinish[firstShape].Contains(secondShape);
            if (!checkCompletion)
            {
                return false;
            }
            return value.All(edge => CheckSingleEdge(edge));
        }
        /// <summary>
        /// Accepts only the shapes that can form a whole outline on their own: the two circle forms
        /// and Spline.
        /// </summary>
        private bool CheckOneEdge<TCoordinate>(Curve<TCoordinate> edge) where TCoordinate : class, ICoordinate
        {
            switch (edge.GeometricalShape)
            {
                case CurveGeometricalShape.Line:
                case CurveGeometricalShape.Arc3P:
                case CurveGeometricalShape.ParaArc:
                case CurveGeometricalShape.Bezier:
                case CurveGeometricalShape.Polyline:
                    return false;
                case CurveGeometricalShape.CircleCP:
                case CurveGeometricalShape.Circle3P:
                case CurveGeometricalShape.Spline:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gives the exact node count each shape needs; Spline only needs a minimum. Polyline and
        /// unknown shapes always fail, so they can never appear in a valid outline.
        /// </summary>
        private bool CheckSingleEdge<TCoordinate>(Curve<TCoordinate> edge)
            where TCoordinate : class, ICoordinate
        {
            switch (edge.GeometricalShape)
            {
                case CurveGeometricalShape.Line:
                    return edge.Nodes.Count == 2;
                case CurveGeometricalShape.Arc3P:
                    return edge.Nodes.Count == 3;
                case CurveGeometricalShape.CircleCP:
                    return edge.Nodes.Count == 2;
                case CurveGeometricalShape.Circle3P:
                    return edge.Nodes.Count == 3;
                case CurveGeometricalShape.ParaArc:
                    return edge.Nodes.Count == 3;
                case CurveGeometricalShape.Bezier:
                    return edge.Nodes.Count == 4;
                case CurveGeometricalShape.Spline:
                    return edge.Nodes.Count >= 3;
                case CurveGeometricalShape.Polyline:
                    return false;
                default:
                    return false;
            }
        }

        #endregion
    }
}
