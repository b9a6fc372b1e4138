/*
 * Validates an ExcelStructuralSurfaceActionFree row, with every rule declared once in the
 * constructor in FluentValidation style. Text fields that hold enum names are checked by
 * base-class factory validators, and each factory also receives a lambda that writes a fallback
 * name. Q is checked against the parsed Distribution: Uniform takes one bare value, DirectionX and
 * DirectionY take two vertex index/value pairs, and DirectionXY takes three. Vertex indices are
 * 1-based references bounded by CoordinatesX.Length. LoadCase, edge shapes and coordinate nodes
 * get their own rules, and two private helpers can append a hand-built failure to a validation
 * context.
 */
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using FluentValidation;
using FluentValidation.Results;
using FluentValidation.Validators;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using ModelExchanger.Shared.Models.Enums;
using System;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Loads
{
    /// <summary>
    /// Inherits the enum-default and edge-shape validator factories from ExcelBaseValidator. The
    /// enum mapper passed to the base is also used directly in the Q rules to parse Distribution.
    /// </summary>
    public sealed class ExcelStructuralSurfaceActionFreeValidator :
        ExcelBaseValidator<ExcelStructuralSurfaceActionFree>
    {
        #region Fields

        /// <summary>
        /// Set from the constructor argument. The coordinate rule at the end of the constructor
        /// builds its validator from the same service instance.
        /// </summary>
        private readonly ICoordinateNodesValidatorService coordinateNodesValidatorService;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// All rules are registered here, once per validator instance, and FluentValidation runs
        /// them in declaration order on each Validate call.
        /// </summary>
        public ExcelStructuralSurfaceActionFreeValidator(
            IEnumMapper mapper,
            IEdgeShapesValidatorService edgeShapesValidatorService,
            ICoordinateNodesValidatorService coordinateNodesValidatorService)
            : base(mapper, edgeShapesValidatorService, null, null, null)
        {
            this.coordinateNodesValidatorService = Guard.IsNotNull(
                coordinateNodesValidatorService,
                nameof(coordinateNodesValidatorService));

            // Direction is held as text, so the fallback is written as
            // ActionDirection.Z.ToString(), which is the plain name "Z" rather than a number.
            RuleFor(x => x.Direction)
                .SetValidator(
                    CreateEnumIsDefinedWithDefaultValidator<ActionDirection>(
                        x => x.Direction = ActionDirection.Z.ToString()));

            // Type
            RuleFor(x => x.Type)
                .SetValidator(
                    CreateDefaultValidator(
                        x =>
                        {
                            // No enum backs Type in this rule, so its fallback is the literal text
                            // Standard instead of an enum member's name.
                            x.Type = "Standard";
                        }));

            // Distribution
            RuleFor(x => x.Distribution)
                .SetValidator(
                    CreateEnumIsDefinedWithDefaultValidator<SurfaceDistribution>(
                        x => x.Distribution = SurfaceDistribution.Uniform.ToString()));

            // Q
            RuleFor(x => x.Q)
                .NotNull();

            // Every rule inside reads through x.Q, and this guard keeps those property accessors
            // from dereferencing a null Q. A missing Q is reported once, by the NotNull rule just
            // above.
            When(
                x => x.Q != null,
                () =>
                {
                    // Distribution is parsed to a nullable enum in each condition. Text that maps
                    // to none of Uniform, DirectionX, DirectionY or DirectionXY enters none of the
                    // three blocks, and Q's parts then go unchecked. Uniform means one plain
                    // number: a Q holding only ValueFirst passes, while one that also carries an
                    // index, as the C{index}:{value} form does, fails.
                    When(
                        x => mapper.StringToEnum<SurfaceDistribution?>(x.Distribution) ==
                            SurfaceDistribution.Uniform,
                        () =>
                        {
                            // Shared by the five must-be-null rules below. {PropertyName} stays in
                            // the text for FluentValidation to replace with the failing member's
                            // name. The interpolated parts resolve at construction to Distribution
                            // and Uniform.
                            string message =
                                "{PropertyName}: Only a single numerical value is allowed when " +
                                $"'{nameof(ExcelStructuralSurfaceActionFree.Distribution)}' is " +
                                $"'{SurfaceDistribution.Uniform}'";

                            // ValueFirst is the one slot Uniform needs, so it gets its own
                            // "required" message instead of the shared one.
                            RuleFor(x => x.Q.ValueFirst)
                                .NotNull()
                                .WithMessage(
                                    "{PropertyName}: A single numerical value is required when " +
                                    $"'{nameof(ExcelStructuralSurfaceActionFree.Distribution)}' is " +
                                    $"'{SurfaceDistribution.Uniform}'");
                            // Any index at all means a vertex-based entry, which Uniform does not
                            // allow.
                            RuleFor(x => x.Q.IndexFirst)
                                .Null()
                                .WithMessage(message);
                            RuleFor(x => x.Q.IndexSecond)
                                .Null()
                                .WithMessage(message);
                            RuleFor(x => x.Q.IndexThird)
                                .Null()
                                .WithMessage(message);
                            // The second and third values must also be empty, so an extra number
                            // fails even when no index is given with it.
                            RuleFor(x => x.Q.ValueSecond)
                                .Null()
                                .WithMessage(message);
                            RuleFor(x => x.Q.ValueThird)
                                .Null()
                                .WithMessage(message);
                        });

                    // DirectionX and DirectionY share one shape: exactly two vertex index/value
                    // pairs, as in 'C{index}:{value};C{index}:{value}', with the third slot empty.
                    When(
                        x => mapper.StringToEnum<SurfaceDistribution?>(x.Distribution) ==
                                SurfaceDistribution.DirectionX ||
                            mapper.StringToEnum<SurfaceDistribution?>(x.Distribution) ==
                                SurfaceDistribution.DirectionY,
                        () =>
                        {
                            // Indices are 1-based and capped by CoordinatesX.Length. With four
                            // coordinates, C1 to C4 pass, C0 fails the lower bound and C5 fails
                            // the upper one. Each WithMessage belongs only to the check just
                            // before it, so each bound reports its own text.
                            RuleFor(x => x.Q.IndexFirst)
                                .NotNull()
                                .WithMessage(
                                    "{PropertyName}: An index for the first vertex is required. Expected " +
                                    "format: 'C{index}'")
                                .GreaterThanOrEqualTo(1)
                                .WithMessage(
                                    "{PropertyName}: Incorrect format. Invalid index on first vertex. Must be " +
                                    "greater than or equal to '1' (e.g. 'C1', 'C2', ...)")
                                .LessThanOrEqualTo(
                                    instance => instance.CoordinatesX.Length)
                                .WithMessage(
                                    instance => "{PropertyName}: Incorrect format. Invalid index on first vertex. " +
                                        $"Must be less than or equal to '{instance.CoordinatesX.Length}' (e.g. " +
                                        "'C1', 'C2', ...)");

                            // The value paired with the first index. An index given without a
                            // value fails here.
                            RuleFor(x => x.Q.ValueFirst)
                                .NotNull()
                                .WithMessage(
                                    "{PropertyName}: A numerical value for the first vertex is required when " +
                                    $"'{nameof(ExcelStructuralSurfaceActionFree.Distribution)}' is " +
                                    $"'{SurfaceDistribution.DirectionX}' or '{SurfaceDistribution.DirectionY}' " +
                                    "Expected format: 'C{index}:{value}'");

                            // Same bounds as the first index, checked on their own without
                            // reference to the first index.
                            RuleFor(x => x.Q.IndexSecond)
                                .NotNull()
                                .WithMessage(
                                    "{PropertyName}: An index for the second vertex is required. Expected " +
                                    "format: 'C{index}'")
                                .GreaterThanOrEqualTo(1)
                                .WithMessage(
                                    "{PropertyName}: Incorrect format. Invalid index on second vertex. Must be " +
                                    "greater than or equal to '1' (e.g. 'C1', 'C2', ...)")
                                .LessThanOrEqualTo(instance => instance.CoordinatesX.Length)
                                .WithMessage(
                                    instance => "{PropertyName}: Incorrect format. Invalid index on second vertex. " +
                                        $"Must be less than or equal to '{instance.CoordinatesX.Length}' (e.g. " +
                                        "'C1', 'C2', ...)");

                            // Completes the second pair. Its message repeats the expected
                            // single-pair format.
                            RuleFor(x => x.Q.ValueSecond)
                                .NotNull()
                                .WithMessage(
                                    "{PropertyName}: A numerical value for the second vertex is required when " +
                                    $"'{nameof(ExcelStructuralSurfaceActionFree.Distribution)}' is " +
                                    $"'{SurfaceDistribution.DirectionX}' or '{SurfaceDistribution.DirectionY}' " +
                                    "Expected format: 'C{index}:{value}'");

                            // A third pair is not part of this shape, so both third slots must be
                            // null. The message points to the two-pair format.
                            RuleFor(x => x.Q.IndexThird)
                                .Null()
                                .WithMessage(
                                    "{PropertyName}: Incorrect format. Expected format: " +
                                    "'C{index}:{value};C{index}:{value}'");

                            RuleFor(x => x.Q.ValueThird)
                                .Null()
                                .WithMessage(
                                    "{PropertyName}: Incorrect format. Expected format: " +
                                    "'C{index}:{value};C{index}:{value}'");
                        });

                    // DirectionXY needs three complete pairs, each index bounded by 1 and
                    // CoordinatesX.Length. For example, with four coordinates, indices 1, 2 and 4,
                    // each with a value, pass.
                    When(
                        x => mapper.StringToEnum<SurfaceDistribution?>(x.Distribution) ==
                            SurfaceDistribution.DirectionXY,
                        () =>
                        {
                            // The same first-index bounds as the two-direction block, kept as a
                            // separate rule because it is registered under a different condition.
                            RuleFor(x => x.Q.IndexFirst)
                                .NotNull()
                                .WithMessage(
                                    "{PropertyName}: An index for the first vertex is required. Expected " +
                                    "format: 'C{index}'")
                                .GreaterThanOrEqualTo(1)
                                .WithMessage(
                                    "{PropertyName}: Incorrect format. Invalid index on first vertex. Must be " +
                                    "greater than or equal to '1' (e.g. 'C1', 'C2', ...)")
                                .LessThanOrEqualTo(
                                    instance => instance.CoordinatesX.Length)
                                .WithMessage(
                                    instance => "{PropertyName}: Incorrect format. Invalid index on first vertex. " +
                                        $"Must be less than or equal to '{instance.CoordinatesX.Length}' (e.g. " +
                                        "'C1', 'C2', ...)");

                            // Index and value rules are independent, so a row missing both the
                            // index and the value reports two failures.
                            RuleFor(x => x.Q.ValueFirst)
                                .NotNull()
                                .WithMessage(
                                    "{PropertyName}: A numerical value for the first vertex is required when " +
                                    $"'{nameof(ExcelStructuralSurfaceActionFree.Distribution)}' is " +
                                    $"'{SurfaceDistribution.DirectionXY}' " +
                                    "Expected format: 'C{index}:{value}'");

                            RuleFor(x => x.Q.IndexSecond)
                                .NotNull()
                                .WithMessage(
                                    "{PropertyName}: An index for the second vertex is required. Expected " +
                                    "format: 'C{index}'")
                                .GreaterThanOrEqualTo(1)
                                .WithMessage(
                                    "{PropertyName}: Incorrect format. Invalid index on second vertex. Must be " +
                                    "greater than or equal to '1' (e.g. 'C1', 'C2', ...)")
                                .LessThanOrEqualTo(instance => instance.CoordinatesX.Length)
                                .WithMessage(
                                    instance => "{PropertyName}: Incorrect format. Invalid index on second vertex. " +
                                        $"Must be less than or equal to '{instance.CoordinatesX.Length}' (e.g. " +
                                        "'C1', 'C2', ...)");

                            RuleFor(x => x.Q.ValueSecond)
                                .NotNull()
                                .WithMessage(
                                    "{PropertyName}: A numerical value for the second vertex is required when " +
                                    $"'{nameof(ExcelStructuralSurfaceActionFree.Distribution)}' is " +
                                    $"'{SurfaceDistribution.DirectionXY}' " +
                                    "Expected format: 'C{index}:{value}'");

                            // Unlike the two-direction block, the third index here is required and
                            // range-checked instead of being forced to null.
                            RuleFor(x => x.Q.IndexThird)
                                .NotNull()
                                .WithMessage(
                                    "{PropertyName}: An index for the third vertex is required. Expected " +
                                    "format: 'C{index}'")
                                .GreaterThanOrEqualTo(1)
                                .WithMessage(
                                    "{PropertyName}: Incorrect format. Invalid index on third vertex. Must be " +
                                    "greater than or equal to '1' (e.g. 'C1', 'C2', ...)")
                                .LessThanOrEqualTo(instance => instance.CoordinatesX.Length)
                                .WithMessage(
                                    instance => "{PropertyName}: Incorrect format. Invalid index on third vertex. " +
                                        $"Must be less than or equal to '{instance.CoordinatesX.Length}' (e.g. " +
                                        "'C1', 'C2', ...)");

                            // Completes the third pair. A third index given without a value fails
                            // here.
                            RuleFor(x => x.Q.ValueThird)
                                .NotNull()
                                .WithMessage(
                                    "{PropertyName}: A numerical value for the third vertex is required when " +
                                    $"'{nameof(ExcelStructuralSurfaceActionFree.Distribution)}' is " +
                                    $"'{SurfaceDistribution.DirectionXY}' " +
                                    "Expected format: 'C{index}:{value}'");
                        });
                });

            // LoadCase
            RuleFor(x => x.LoadCase)
                .NotEmpty();

            // CoordinateSystem
            RuleFor(x => x.CoordinateSystem)
                .SetValidator(
                    CreateEnumIsDefinedWithDefaultValidator<CoordinateSystem>(
                        x => x.CoordinateSystem = CoordinateSystem.Global.ToString()));

            // Location
            RuleFor(x => x.Location)
                .SetValidator(CreateEnumIsDefinedWithDefaultValidator<Location>(
                    x => x.Location = Location.Length.ToString()));

            // EdgeShapes
            RuleFor(x => x.EdgeShapes)
                .SetValidator(CreateEdgeShapesValidator());

            // Coordinates
            RuleFor(x => x)
                .SetValidator(new CoordinateNodesValidator(coordinateNodesValidatorService));
        }

        #endregion Constructor

        /// <summary>
        /// Appends a failure straight to the context, outside any RuleFor chain. It is tagged with
        /// the error code NotEmptyValidator, because nameof drops the generic arguments, and it
        /// carries an empty dictionary of placeholder values.
        /// </summary>
        private void AddFailureItem(ValidationContext<ExcelStructuralSurfaceActionFree> context, string propName, string message)
        {
            context.AddFailure(
                new ValidationFailure(propName, message)
                {
                    ErrorCode = nameof(NotEmptyValidator<object, object>),
                    FormattedMessagePlaceholderValues =
                        new System.Collections.Generic.Dictionary<string, object>()
                });
        }

        /// <summary>
        /// Evaluates the condition exactly once and records the failure only when it is true.
        /// </summary>
        private bool AddFailure(Func<bool> condition, ValidationContext<ExcelStructuralSurfaceActionFree> context, string propName, string message)
        {
            bool conditionRes = condition();

            if (conditionRes)
            {
                AddFailureItem(context, propName, message);
            }

            // Returning the result lets a caller branch on it: true means a failure was added, and
            // false means the context was left unchanged.
            return conditionRes;
        }
    }
}
