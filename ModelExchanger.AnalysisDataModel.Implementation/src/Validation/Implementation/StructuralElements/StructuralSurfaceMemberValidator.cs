/*
 * Checks a structural surface member with FluentValidation rules that are all registered in the
 * constructor and run each time the validator is applied to an instance. The rules on thickness,
 * on the shell edge layout and on the LCS adjustment each sit inside When blocks, so nested
 * properties are read only after their parent is known to be non-null. The shell edge rule also
 * changes data: when a shell has other than 3 or 4 edges but its nodes lie in one plane, it adds a
 * warning and sets the member's Type to Plate on the validated instance itself. Planarity comes
 * from the two private helpers. They take node positions relative to the first edge's start node
 * and test them against a normal built from pairs of nodes.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using FluentValidation;
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Extensions;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
    using ModelExchanger.AnalysisDataModel.StructuralElements;
    using UnitsNet;
    using GarveNor;
    using GarveNor.Extensions;
    using Infrastructure.Geometry;
    using ModelExchanger.AnalysisDataModel.Subtypes;

    /// <summary>
    /// Represents a validator for a <see cref="StructuralSurfaceMember"/>
    /// </summary>
    public sealed class StructuralSurfaceMemberValidator
        : AnalysisObjectValidator<StructuralSurfaceMember>
    {
        /// <summary>
        /// The reference validator is only passed to the base class. The body only declares rules,
        /// so nothing is checked until the validator is run against an instance.
        /// </summary>
        public StructuralSurfaceMemberValidator(IReferenceValidator<StructuralSurfaceMember> referenceValidator)
            : base(referenceValidator)
        {
            // A null Thickness fails here, and the When block below then skips every thickness
            // rule, so a missing thickness gives one failure instead of null dereferences.
            this.RuleFor(instance => instance.Thickness)
                .NotNull();

            this.When(
                instance => instance.Thickness != null,
                () =>
                {
                    // Zero passes this check because the comparison is inclusive; only negative
                    // lengths fail.
                    this.RuleFor(instance => instance.Thickness.ThicknessFirst)
                        .GreaterThanOrEqualTo(Length.Zero)
                        .WithMessage("ThicknessFirst must be greater than zero");

                    // With a Constant distribution only ThicknessFirst describes the surface, so
                    // every point and the second and third thicknesses must be left null.
                    this.When(
                        instance => instance.Thickness.Distribution == SurfaceDistributionVarying.Constant,
                        () =>
                        {
                            this.RuleFor(instance => instance.Thickness.PointFirst)
                                .Null()
                                .WithMessage("PointFirst must be NULL when distribution is Constant");

                            this.RuleFor(instance => instance.Thickness.PointSecond)
                                .Null()
                                .WithMessage("PointSecond must be NULL when distribution is Constant");

                            this.RuleFor(instance => instance.Thickness.PointThird)
                                .Null()
                                .WithMessage("PointThird must be NULL when distribution is Constant");

                            this.RuleFor(instance => instance.Thickness.ThicknessSecond)
                                .Null()
                                .WithMessage("ThicknessSecond must be NULL when distribution is Constant");

                            this.RuleFor(instance => instance.Thickness.ThicknessThird)
                                .Null()
                                .WithMessage("ThicknessThird must be NULL when distribution is Constant");
                        });

                    // Every distribution other than Constant, DirectionXY included, needs at least
                    // two reference points and a second thickness; DirectionXY adds a third point
                    // and thickness in the block below.
                    this.When(
                        instance => instance.Thickness.Distribution != SurfaceDistributionVarying.Constant,
                        () =>
                        {
                            this.RuleFor(instance => instance.Thickness.PointFirst)
                                .NotNull();

                            // The node must appear in the Nodes of at least one edge, so a point
                            // that is not an edge node fails. The When guard keeps a null point or
                            // null Edges from throwing; a null point is reported by the NotNull
                            // rule above instead.
                            this.RuleFor(instance => instance.Thickness.PointFirst)
                                .Must((instance, node) => instance.Edges.Any(edge => edge.Nodes.Contains(node)))
                                .WithMessage("PointFirst must be a node that is part of the surface definition")
                                .When(instance => instance.Thickness.PointFirst != null && instance.Edges != null);

                            this.RuleFor(instance => instance.Thickness.PointSecond)
                                .NotNull();

                            this.RuleFor(instance => instance.Thickness.PointSecond)
                                .Must((instance, node) => instance.Edges.Any(edge => edge.Nodes.Contains(node)))
                                .WithMessage("PointSecond must be a node that is part of the surface definition")
                                .When(instance => instance.Thickness.PointSecond != null && instance.Edges != null);

                            // WithMessage replaces only the message of the comparison just before
                            // it, so a null ThicknessSecond reports the default NotNull message.
                            this.RuleFor(instance => instance.Thickness.ThicknessSecond)
                                .NotNull()
                                .GreaterThanOrEqualTo(Length.Zero)
                                .WithMessage("ThicknessSecond must be greater than zero");
                        });

                    // This block adds to the non-Constant block above rather than replacing it, so
                    // a DirectionXY member is checked for all three points and all three
                    // thicknesses.
                    this.When(
                        instance => instance.Thickness.Distribution == SurfaceDistributionVarying.DirectionXY,
                        () =>
                        {
                            this.RuleFor(instance => instance.Thickness.PointThird)
                                .NotNull();

                            this.RuleFor(instance => instance.Thickness.PointThird)
                                .Must((instance, node) => instance.Edges.Any(edge => edge.Nodes.Contains(node)))
                                .WithMessage("PointThird must be a node that is part of the surface definition")
                                .When(instance => instance.Thickness.PointThird != null && instance.Edges != null);

                            this.RuleFor(instance => instance.Thickness.ThicknessThird)
                                .NotNull()
                                .GreaterThanOrEqualTo(Length.Zero)
                                .WithMessage("ThicknessThird must be greater than zero");
                        });
                });

            this.When(
                instance => instance.Type == Member2DType.Shell,
                () =>
                {
                    this.RuleFor(instance => instance.Edges)
                        .Custom(
                            (list, context) =>
                            {
                                // A null edge list gives no failure from this rule.
                                if (list == null)
                                {
                                    return;
                                }

                                // For example, a shell with five edges whose nodes all lie in the
                                // plane z = 0 gets a warning and becomes a Plate. Five edges that
                                // are not coplanar give an ERR_VALUE_NOT_ALLOWED error instead. In
                                // either case the return below skips the consecutive-circle check.
                                if ((list.Count != 3) && (list.Count != 4))
                                {
                                    var instanceToValidate = context.InstanceToValidate;
                                    if (this.IsPlanarSurface(instanceToValidate.Edges))
                                    {
                                        context.AddFailure(
                                            new FluentValidation.Results.ValidationFailure("Type", "A surface of type 'Shell' which has planar geometry has been changed to 'Plate'")
                                            {
                                                Severity = FluentValidation.Severity.Warning
                                            });

                                        // This writes to the instance being validated, so the
                                        // caller's object comes out of validation with Type set to
                                        // Plate.
                                        instanceToValidate.Type = new FlexibleEnum<Member2DType>(Member2DType.Plate);
                                    }
                                    else
                                    {
                                        context.AddFailure(
                                            new FluentValidation.Results.ValidationFailure("Edges", "A surface of type 'Shell' can only have 3 or 4 edges")
                                            {
                                                ErrorCode = "ERR_VALUE_NOT_ALLOWED"
                                            });
                                    }

                                    return;
                                }

                                // This holds the shape of the edge before the current one, so only
                                // an Arc or Circle edge directly after another one triggers the
                                // failure.
                                CurveGeometricalShape? geomShape = null;
                                // For example, edges Line, Arc3P, CircleCP fail at the third edge,
                                // while Arc3P, Line, Arc3P pass. The last and first edges are not
                                // compared with each other here.
                                foreach (var curve in list)
                                {
                                    if (curve.GeometricalShape == CurveGeometricalShape.Arc3P
                                        || curve.GeometricalShape == CurveGeometricalShape.CircleCP)
                                    {
                                        if (geomShape.HasValue)
                                        {
                                            if (geomShape == CurveGeometricalShape.Arc3P
                                                || geomShape == CurveGeometricalShape.CircleCP)
                                            {
                                                context.AddFailure(
                                                    new FluentValidation.Results.ValidationFailure("Edges", "A surface of type 'Shell' may not have consecutive edges that are circles")
                                                    {
                                                        ErrorCode = "EnumValueAllowedNotWhenValidator"
                                                    });

                                                // Returning after the first match means at most one
                                                // consecutive-circle failure is added per member.
                                                return;
                                            }
                                        }
                                    }

                                    geomShape = curve.GeometricalShape;
                                }
                            });
                });

            // This applies to every member, whatever its Type, and runs alongside the shell rule,
            // so a shell can collect failures from both.
            this.RuleFor(instance => instance.Edges).IsValidEdges();

            // Material
            this.RuleFor(instance => instance.Material)
               .NotNull();

            // Type
            this.RuleFor(instance => instance.Type)
               .NotNull();

            // Behaviour
            this.RuleFor(instance => instance.Behaviour)
               .IsInEnum();

            // Alignment
            this.RuleFor(instance => instance.Alignment)
               .IsInEnum();

            // LCS adjustment
            this.RuleFor(instance => instance.LCSAdjustment)
               .NotNull();

            this.When(
                instance => instance.LCSAdjustment != null,
                () =>
                    {
                        this.RuleFor(instance => instance.LCSAdjustment.LCS)
                           .IsInEnum();

                        this.RuleFor(instance => instance.LCSAdjustment.X)
                           .NotNull();

                        this.RuleFor(instance => instance.LCSAdjustment.Y)
                           .NotNull();

                        this.RuleFor(instance => instance.LCSAdjustment.Z)
                           .NotNull();

                        // Both ends are inclusive, so -360 and 360 degrees pass. Each WithMessage
                        // belongs to the comparison directly before it.
                        this.RuleFor(instance => instance.LCSAdjustment.Rotation)
                           .LessThanOrEqualTo(Angle.FromDegrees(360d))
                           .WithMessage("The rotation of the LCS should be less than or equal to 360 degrees")
                           .GreaterThanOrEqualTo(Angle.FromDegrees(-360d))
                           .WithMessage("The rotation of the LCS should be greater than or equal to -360 degrees");

                        // The nested checks add a failure only when X, Y and Z all have a value
                        // and each equals zero within an absolute tolerance of 0.00001. A missing
                        // component is left to the NotNull rules above. For example, X = 0 m, Y =
                        // 0 m, Z = 0.5 m passes, while X = 0 m, Y = 0 m, Z = 0.000001 m fails.
                        this.RuleFor(instance => instance.LCSAdjustment)
                           .Custom(
                                   (lcsAdjustment, context) =>
                                       {
                                           if (lcsAdjustment.X.HasValue)
                                           {
                                               if (lcsAdjustment.X.Value.Equals(Length.Zero, 0.00001, ComparisonType.Absolute))
                                               {
                                                   if (lcsAdjustment.Y.HasValue)
                                                   {
                                                       if (lcsAdjustment.Y.Value.Equals(Length.Zero, 0.00001, ComparisonType.Absolute))
                                                       {
                                                           if (lcsAdjustment.Z.HasValue)
                                                           {
                                                               if (lcsAdjustment.Z.Value.Equals(Length.Zero, 0.00001, ComparisonType.Absolute))
                                                               {
                                                                   context.AddFailure(
                                                                       new FluentValidation.Results.ValidationFailure(
                                                                           "LCSAdjustment",
                                                                           "LCS adjustment X, Y and Z can not all be 0")
                                                                       {
                                                                           ErrorCode = "GreaterThanValidator",
                                                                           FormattedMessagePlaceholderValues =
                                                                               new Dictionary<string, object>()
                                                                       });
                                                               }
                                                           }
                                                       }
                                                   }
                                               }
                                           }
                                       });
                    });
        }

        /// <summary>
        /// Returns true only when every distinct node lies, within a tolerance, on the plane
        /// through the first edge's start node. It is called only for shells whose edge count is
        /// not 3 or 4.
        /// </summary>
        private bool IsPlanarSurface(IReadOnlyList<Curve<StructuralPointConnection>> edges)
        {
            // Node positions are taken relative to the start node of the first edge, so the plane
            // is tested through that node. A list without edges counts as not planar.
            if (edges.Count == 0)
            {
                return false;
            }

            // The start node is turned into a geometry point and cast to Vector so it can be
            // subtracted from each node's coordinates.
            Vector firstNode = (Vector)edges.First().NodeStart.ToGeometryPoint();
            // Distinct drops repeated nodes, such as a node shared by two adjacent edges, so each
            // node is tested once.
            Vector[] allNodeVectors = edges
                .SelectMany(x => x.Nodes)
                .Distinct()
                .Select(node => new Vector(node.X, node.Y, node.Z) - firstNode)
                .ToArray();
            Vector perpendicularVector = this.DeterminePerpendicularToPlaneVector(allNodeVectors);
            // A zero normal means no pair of nodes gave a usable plane, for example when there are
            // fewer than three distinct nodes. The surface then counts as not planar.
            if (perpendicularVector.X == Length.Zero
                && perpendicularVector.Y == Length.Zero
                && perpendicularVector.Z == Length.Zero)
            {
                return false;
            }
            else
            {
                foreach (Vector vector in allNodeVectors)
                {
                    // The | product of each relative position with the normal, named dotProduct
                    // here, must be within 0.00001 of zero. A single node off the plane is enough
                    // to return false.
                    double dotProduct = vector | perpendicularVector;

                    if (!dotProduct.Equals(0.0, 0.00001))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the zero vector when no pair gives a non-zero product. That includes fewer than
        /// three vectors, because the loop condition then fails before the first pass: with two
        /// vectors, i + 1 = 2 is not less than 2.
        /// </summary>
        private Vector DeterminePerpendicularToPlaneVector(Vector[] vectors)
        {
            Vector perpendicularVector = new Vector(0d, 0d, 0d);
            // Vector 0 is the zero reference node, so vectors are paired as (1,2), (3,4) and so on,
            // stopping at the first non-zero product. A pair starting at i is used only when
            // i + 1 < Length. With 4 vectors only pair (1,2) is tried; with 5 vectors, pairs (1,2)
            // and (3,4) are tried.
            for (int i = 1; (perpendicularVector.X == Length.Zero && perpendicularVector.Y == Length.Zero && perpendicularVector.Z == Length.Zero) && (i + 1 < vectors.Length); i += 2)
            {
                // Skip and Take pick vectors i and i + 1. The loop bound ensures both exist, so
                // the indexing below stays in range.
                var twoVectors = vectors.Skip(i).Take(2).ToArray();
                perpendicularVector = (twoVectors[0] * twoVectors[1]);
            }

            return perpendicularVector;
        }
    }
}
