/*
 * Adds a FluentValidation rule that checks a composite profile definition owned by a
 * cross-section: its name must be non-blank, and its polygon list must be non-empty. Each polygon
 * is then checked for a material and at least three points. The first polygon's points are also
 * passed to the injected polygon validator, which must not find them clockwise. Every problem
 * becomes a separate failure on the shared validation context, with property paths rooted at
 * "Definition", so one call can report several errors.
 */
using GarveNor.CodeContracts;
using GarveNor.FluentValidation.Validators;

using FluentValidation;
using FluentValidation.Results;

using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;

using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared
{
    /// <summary>
    /// Rules to validate <see cref="CompositeProfileDefinition"/>
    /// </summary>
    public static class CompositeProfileDefinitionValidationRules
    {
        /// <summary>
        /// Validation rules to verify that <see cref="CompositeProfileDefinition"/> is valid
        /// </summary>
        /// <typeparam name="TObject">Type of the owner of the <see cref="CompositeProfileDefinition"/></typeparam>
        /// <param name="builder">Builder for the <see cref="CompositeProfileDefinition"/></param>
        /// <param name="polygonValidator">Used to validate the polygon points</param>
        /// <returns>Valid <see cref="CompositeProfileDefinition"/></returns>
        public static IRuleBuilderOptionsConditions<TObject, CompositeProfileDefinition> IsValidCompositeProfileDefinition<TObject>(this IRuleBuilder<TObject, CompositeProfileDefinition> builder, IPolygonValidator polygonValidator)
                   where TObject : class, IStructuralCrossSectionWithDefinition
        {
            // The validator is checked once, when the rule is built, not each time an object is
            // validated.
            Guard.IsNotNull(polygonValidator, nameof(polygonValidator));

            // Custom lets the lambda add any number of failures with its own property paths, so a
            // missing name does not stop the polygon checks.
            return builder.Custom((definition, context) =>
            {
                if (string.IsNullOrWhiteSpace(definition.Name))
                {
                    // The nameof chain yields the path "Definition.Name", which matches the
                    // owner's property rather than the path FluentValidation would infer.
                    var rule = new ValidationFailure($"{nameof(context.InstanceToValidate.Definition)}.{nameof(definition.Name)}", $"A name must be provided.");
                    rule.ErrorCode = "NotEmptyValidator";
                    context.AddFailure(rule);
                }

                // A null list and an empty list give the same failure, and the per-polygon checks
                // are skipped in either case.
                if (definition.PolygonDefinitions is null || definition.PolygonDefinitions.Count == 0)
                {
                    var rule = new ValidationFailure($"{nameof(context.InstanceToValidate.Definition)}.{nameof(definition.PolygonDefinitions)}", $"At least 1 polygon definition must be provided.");
                    rule.ErrorCode = "NotEmptyValidator";
                    context.AddFailure(rule);
                }
                else
                {
                    CheckPolygonDefinitions(definition.PolygonDefinitions, context, polygonValidator);
                }
            });
        }

        private static void CheckPolygonDefinitions<TObject>(IReadOnlyList<PolygonDefinition> polygons, ValidationContext<TObject> context, IPolygonValidator polygonValidator)
            where TObject : class, IStructuralCrossSectionWithDefinition
        {
            for (int i = 0; i < polygons.Count; i++)
            {
                // For example, i = 1 gives "Definition.PolygonDefinitions[1]", while the messages
                // use the 1-based "Polygon #2".
                var property = $"{nameof(context.InstanceToValidate.Definition)}.{nameof(CompositeProfileDefinition.PolygonDefinitions)}[{i}]";

                try
                {
                    PolygonDefinition polygon = polygons[i];
                    // The material and point-count checks are independent, so a single polygon can
                    // produce both failures.
                    if (polygon.Material is null)
                    {
                        var rule = new ValidationFailure($"{property}.{nameof(PolygonDefinition.Material)}", $"Polygon #{i + 1} requires a material");
                        rule.ErrorCode = "NotNullValidator";
                        context.AddFailure(rule);
                    }

                    // Fewer than three points cannot enclose an area; the winding check below
                    // still runs on such lists.
                    if (polygon.Points is null || polygon.Points.Count < 3)
                    {
                        var rule = new ValidationFailure($"{property}.{nameof(PolygonDefinition.Points)}", $"Polygon #{i + 1} requires at least 3 points");
                        rule.ErrorCode = "ERR_VALUE_NOT_ALLOWED";
                        context.AddFailure(rule);
                    }

                    // Check clockwise if it's the first one. If so then it must be counter-clockwise since it's what the user can draw
                    if (i == 0 && isClockwise(polygon.Points, polygonValidator))
                    {
                        var rule = new ValidationFailure($"{property}.{nameof(PolygonDefinition.Points)}", $"Polygon #{i + 1} must be defined counter-clockwise because it's the first polygon");
                        rule.ErrorCode = "ERR_VALUE_NOT_ALLOWED";
                        context.AddFailure(rule);
                    }
                    else
                    {
                        isClockwise(polygon.Points, polygonValidator);
                    }
                }
                catch (Exception e)
                {
                    // Any exception thrown while checking this polygon, including one from the
                    // polygon validator, becomes a single ERR_UNKNOWN failure for that index, and
                    // the loop continues with the next polygon.
                    var rule = new ValidationFailure(property, $"Polygon #{i + 1} failed to validate because: {e.Message}");
                    rule.ErrorCode = "ERR_UNKNOWN";
                    context.AddFailure(rule);
                }
            }
        }

        private static bool isClockwise(IReadOnlyList<Point2D> points, IPolygonValidator polygonValidator)
        {
            // Coordinates are passed as (X, Y) millimetre pairs in list order, because the winding
            // direction depends on point order.
            var coordinates = new List<(double, double)>(points.Select(point => (point.CoordinateX.Millimeters, point.CoordinateY.Millimeters)));

            return polygonValidator.IsClockwise(coordinates);
        }
    }
}
