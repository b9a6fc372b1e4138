/*
 * Validates the edge list that outlines a surface. IsValid accepts three curve collection types,
 * each over a different coordinate kind, and sends each one to the generic CheckCurves. A single
 * edge must be a CircleCP, Circle3P or Polymultiline with the right node count. Two edges must
 * form a pair allowed by circlePartWithFinish, and three or more edges must each pass the
 * per-shape node count check. Circle shapes are refused whenever more than one edge is given. The
 * constructor fills the pair table once, and the checks afterwards only read it.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;

using ModelExchanger.Shared.Models.Interfaces;

using FluentValidation.Resources;
using FluentValidation.Validators;

using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators
{
    public sealed class EdgesValidator : AnalysisObjectPropertyValidator<EdgesValidator>, IAnalysisObjectPropertyValidator
    {
        /// <summary>
        /// Maps the shape of the first edge of a two-edge outline to the shapes allowed for the
        /// second edge. A first shape that is not a key makes the pair invalid.
        /// </summary>
        private IDictionary<CurveGeometricalShape, ISet<CurveGeometricalShape>> circlePartWithFinish = new Dictionary<CurveGeometricalShape, ISet<CurveGeometricalShape>>();

        public EdgesValidator() :
            base("The edges that define a surface should consist out of at least 3 non-Spline / non-Circle shapes " +
"or at least 1 Spline shape with at least 3 nodes, 1 CircleCP shape with 2 nodes or 1 Circle3P shape with 3 nodes")
        {

            this.Options.ErrorCodeSource = new StaticStringSource("EdgesValidator");

            // Arc, Ellips, Spline and Polymultiline share this set, so each of them may be
            // followed by a Line or by any of these four shapes.
            var circlePart = new HashSet<CurveGeometricalShape>
            {
                CurveGeometricalShape.Arc,
                CurveGeometricalShape.Line,
                CurveGeometricalShape.Ellips,
                CurveGeometricalShape.Spline,
                CurveGeometricalShape.Polymultiline,
            };

            circlePartWithFinish.Add(CurveGeometricalShape.Arc, circlePart);
            circlePartWithFinish.Add(CurveGeometricalShape.Ellips, circlePart);
            circlePartWithFinish.Add(CurveGeometricalShape.Spline, circlePart);
            circlePartWithFinish.Add(CurveGeometricalShape.Polymultiline, circlePart);

            var circlePart3P = new HashSet<CurveGeometricalShape>
            {
                CurveGeometricalShape.Arc,
                CurveGeometricalShape.Ellips,
                CurveGeometricalShape.Spline,
                CurveGeometricalShape.Polymultiline,
            };

            // A Line may be followed by any listed shape except another Line, so two straight
            // edges never pass as an outline.
            circlePartWithFinish.Add(CurveGeometricalShape.Line, circlePart3P);
        }

        protected override bool IsValid(PropertyValidatorContext context)
        {
            // A missing edge list fails the rule outright.
            if (context.PropertyValue == null)
            {
                return false;
            }

            // The runtime collection type decides which coordinate kind is used, and all three
            // branches share the same generic check. A collection with any other element type
            // falls through and fails.
            if (context.PropertyValue is IReadOnlyCollection<Curve<StructuralPointConnection>> value)
            {
                return CheckCurves(value);
            }
            if (context.PropertyValue is IReadOnlyCollection<Curve<Coordinate>> coordinatesvalue)
            {
                return CheckCurves(coordinatesvalue);
            }
            if (context.PropertyValue is IReadOnlyCollection<Curve<ICoordinate>> shapevalue)
            {
                return CheckCurves(shapevalue);
            }

            return false;
        }

        private bool CheckCurves<TCoordinate>(IReadOnlyCollection<Curve<TCoordinate>> value)
            where TCoordinate : class, ICoordinate
        {
            // A single edge must both be a shape CheckOneEdge accepts and have the node count
            // CheckSingleEdge demands. For example, a CircleCP with 2 nodes passes, but a lone
            // Line never does.
            if (value.Count == 1)
            {
                return CheckOneEdge(value.First()) && CheckSingleEdge(value.First());
            }
            else if (value.Count > 1)
            {
                // Circle edges are accepted only as the single edge, so with more than one edge
                // any CircleCP or Circle3P fails the rule.
                if (value.Any(edge => edge.GeometricalShape == CurveGeometricalShape.CircleCP || edge.GeometricalShape == CurveGeometricalShape.Circle3P))
                {
                    return false;
                }
            }

            if (value.Count == 2)
            {
                return IsValidTwoEdge(value);
            }

            // Three or more edges need only pass the per-shape node count check one by one. An
            // empty collection also reaches this line and passes, because All over no elements
            // returns true.
            return value.All(edge => CheckSingleEdge(edge));
        }

        private bool IsValidTwoEdge<TCoordinate>(IReadOnlyCollection<Curve<TCoordinate>> value)
            where TCoordinate : class, ICoordinate
        {
            var firstGeoemtricalShape = value.First().GeometricalShape;
            var lastGeometricalShape = value.Last().GeometricalShape;
            var containsTwoTypeOfCircleShape = circlePartWithFinish.ContainsKey(firstGeoemtricalShape)
                                                && circlePartWithFinish[firstGeoemtricalShape].Contains(lastGeometricalShape);

            if (!containsTwoTypeOfCircleShape)
            {
                return false;
            }

            return value.All(edge => CheckSingleEdge(edge));
        }

        private bool CheckOneEdge<TCoordinate>(Curve<TCoordinate> edge)
            where TCoordinate : class, ICoordinate
        {
            // Decides which shapes may stand alone as the only edge. Every other shape, including
            // Unknown and any unlisted value, is rejected.
            switch (edge.GeometricalShape)
            {
                case CurveGeometricalShape.Line:
                case CurveGeometricalShape.Spline:
                case CurveGeometricalShape.Arc:
                case CurveGeometricalShape.Ellips:
                case CurveGeometricalShape.Unknown:

                    return false;

                case CurveGeometricalShape.CircleCP:
                case CurveGeometricalShape.Circle3P:
                case CurveGeometricalShape.Polymultiline:

                    return true;

                default:
                    return false;
            }
        }

        private bool CheckSingleEdge<TCoordinate>(Curve<TCoordinate> edge)
            where TCoordinate : class, ICoordinate
        {
            // Polymultiline is the only shape with a lower bound rather than an exact node count.
            // For example, a 5-node Polymultiline passes, while a 4-node Spline fails.
            switch (edge.GeometricalShape)
            {
                case CurveGeometricalShape.Line:

                    return edge.Nodes.Count == 2;

                case CurveGeometricalShape.CircleCP:

                    return edge.Nodes.Count == 2;

                case CurveGeometricalShape.Circle3P:

                    return edge.Nodes.Count == 3;

                case CurveGeometricalShape.Arc:

                    return edge.Nodes.Count == 3;

                case CurveGeometricalShape.Spline:

                    return edge.Nodes.Count == 3;

                case CurveGeometricalShape.Ellips:

                    return edge.Nodes.Count == 4;

                case CurveGeometricalShape.Polymultiline:

                    return edge.Nodes.Count >= 3;

                case CurveGeometricalShape.Unknown:

                    return false;

                default:
                    return false;
            }
        }
    }
}
