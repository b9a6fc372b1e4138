/*
 * Checks one curve load row read from a spreadsheet, where enum-like fields arrive as strings and
 * are resolved through an IEnumMapper. The constructor registers FluentValidation rules on the
 * base validator, and several rules carry lambdas that assign defaults or null out fields on the
 * model itself. The parsed force action decides which target reference is required: member, rib,
 * 2D member, edge or internal edge. Two private helpers parse the force action and the direction
 * for the rule conditions. The direction splits the rules into two complementary branches: vector
 * directions need vector components and forbid scalar values, while other directions need scalar
 * values and forbid vectors.
 */
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using System;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Loads
{
    /// <summary>
    /// Holds no state of its own beyond what the base class keeps; every rule is built once in the
    /// constructor and reads the enum mapper passed to it.
    /// </summary>
    public sealed class ExcelStructuralCurveActionValidator : ExcelBaseValidator<ExcelStructuralCurveAction>
    {
        /// <summary>
        /// Returns null rather than throwing for a null model or mapper, a blank ForceAction, an
        /// unmapped string, or a mapped object of another type. Callers compare the result with !=
        /// or `is not`, so a null result counts as "not Edge", "not Beam" and "not Rib" at the same
        /// time.
        /// </summary>
        private CurveForceAction? GetForceAction(ExcelStructuralCurveAction model, IEnumMapper enumMapper)
        {
            if (model == null || enumMapper == null || string.IsNullOrWhiteSpace(model.ForceAction))
            {
                return null;
            }

            var forceActionObject = enumMapper.StringToEnum(typeof(CurveForceAction), model.ForceAction);

            CurveForceAction? forceAction = null;

            if (forceActionObject == null)
            {
                return null;
            }

            if (forceActionObject is CurveForceAction modVal)
            {
                forceAction = modVal;
            }

            return forceAction;
        }

        /// <summary>
        /// True only when Direction maps to Vector; an unmapped Direction gives null, which
        /// compares unequal, so such rows fall into the non-vector branch.
        /// </summary>
        private bool IsVectorDirection(ExcelStructuralCurveAction instance, IEnumMapper enumMapper)
        {

            var direction1 = (ActionDirection?)enumMapper.StringToEnum(typeof(ActionDirection), instance.Direction);

            return direction1 == ActionDirection.Vector;
        }

        public ExcelStructuralCurveActionValidator(IEnumMapper enumMapper)
           : base(enumMapper)
        {
            // The action handed to the base helper writes "Standard" into Type.
            RuleFor(x => x.Type).SetValidator(CreateDefaultValidator(x =>
            {
                x.Type = "Standard";
                return;
            }));

            // ForceAction must be present and name a CurveForceAction. Each of the three paired
            // conditions and actions below clears the references that belong to a force action
            // other than the parsed one.
            RuleFor(x => x.ForceAction)
           .NotNull()
           .SetValidator(CreateEnumIsDefinedValidator<CurveForceAction>())
            .SetValidator(WhenConditionPerformAction(
                   (model, mapper) =>
                   {
                        var forceAction = this.GetForceAction(model, mapper);

                        // An unparseable ForceAction yields null, so this condition is true and
                        // the paired action targets the 2D member and edge fields.
                        return forceAction != CurveForceAction.Edge;
                   },
                   (model) =>
                   {
                       model.Member2D = null;
                       model.Edge = null;
                       model.InternalEdge = null;
                   }))//Surface
            .SetValidator(WhenConditionPerformAction(
                  (model, mapper) =>
                  {
                      var forceAction = this.GetForceAction(model, mapper);
                      return forceAction != CurveForceAction.Beam;
                  },
                  (model) =>
                  {
                      // Member belongs only to the Beam force action.
                      model.Member = null;
                  }))//Edge
            .SetValidator(WhenConditionPerformAction(
                  (model, mapper) =>
                  {
                      var forceAction = this.GetForceAction(model, mapper);
                      return forceAction != CurveForceAction.Rib;
                  },
                  (model) =>
                  {
                      // MemberRib belongs only to the Rib force action.
                      model.MemberRib = null;
                  }));

            RuleFor(x => x.Distribution).SetValidator(
                CreateEnumIsDefinedWithDefaultValidator<CurveDistribution>(x =>
                {
                    // The defaults Uniform, Z, Global, Length, Relative, FromStart and Full are
                    // all supplied as strings, since the model keeps these fields as text until
                    // mapping.
                    x.Distribution = "Uniform";
                    return;
                }));

            RuleFor(x => x.Direction).SetValidator(
                CreateEnumIsDefinedWithDefaultValidator<ActionDirection>(x =>
                {
                    x.Direction = "Z";
                    return;
                }));
            //when direction in ActionDirectionType.Vector

            When(instance => this.IsVectorDirection(instance, enumMapper), () =>
            {
                // Vector 1 needs all three components once Direction is Vector; each missing part
                // is reported separately.
                RuleFor(instance => instance.DirectionVector.X).NotNull().WithMessage("Vector 1 is not correct The X part was not found. Make sure to specify all 3 parts X, Y and Z");
                RuleFor(instance => instance.DirectionVector.Y).NotNull().WithMessage("Vector 1 is not correct The Y part was not found. Make sure to specify all 3 parts X, Y and Z");
                RuleFor(instance => instance.DirectionVector.Z).NotNull().WithMessage("Vector 1 is not correct The Z part was not found. Make sure to specify all 3 parts X, Y and Z");

                When(instance =>
                                {
                                    // An unmapped Distribution gives null, which is not Uniform,
                                    // so Vector 2 is then required as well.
                                    var cDistribution = (CurveDistribution?)enumMapper.StringToEnum(typeof(CurveDistribution), instance.Distribution);

                                    return cDistribution != CurveDistribution.Uniform;
                                },
                    () =>
                    {
                        // Only a non-uniform distribution along a vector direction needs a second
                        // vector, for the value at the other end.
                        RuleFor(instance => instance.DirectionVector2.X).NotNull().WithMessage("Vector 2 is not correct The X part was not found. Make sure to specify all 3 parts X, Y and Z");
                        RuleFor(instance => instance.DirectionVector2.Y).NotNull().WithMessage("Vector 2 is not correct The Y part was not found. Make sure to specify all 3 parts X, Y and Z");
                        RuleFor(instance => instance.DirectionVector2.Z).NotNull().WithMessage("Vector 2 is not correct The Z part was not found. Make sure to specify all 3 parts X, Y and Z");
                    });


                // With a vector direction the magnitude comes from the vectors, so scalar values
                // are rejected.
                RuleFor(instance => instance.Value1).Null().WithMessage("Value 1 should not be provided when Direction is 'Vector'");
                RuleFor(instance => instance.Value2).Null().WithMessage("Value 2 should not be provided when Direction is 'Vector'");
            });

            // Exact complement of the vector branch above, so each row is checked against exactly
            // one of the two rule sets.
            When(instance => !this.IsVectorDirection(instance, enumMapper), () =>
            {
                RuleFor(instance => instance.Value1).NotNull();
                // Value2 is required only when Distribution resolves to Trapezoidal; a uniform
                // load needs just Value1.
                RuleFor(x => x.Value2).SetValidator(
                    CreateRequiredWhenValidator<CurveDistribution>(
                              x => x.Distribution,
                              "Distribution",
                              CurveDistribution.Trapezoidal));

                // Every vector component must be empty outside the vector branch, for both Vector
                // 1 and Vector 2.
                RuleFor(instance => instance.DirectionVector.X).Null().WithMessage("Vector 1(X;Y;Z) should not be provided when Distribution is not 'Vector'");
                RuleFor(instance => instance.DirectionVector.Y).Null().WithMessage("Vector 1(X;Y;Z) should not be provided when Distribution is not 'Vector'");
                RuleFor(instance => instance.DirectionVector.Z).Null().WithMessage("Vector 1(X;Y;Z) should not be provided when Distribution is not 'Vector'");

                RuleFor(instance => instance.DirectionVector2.X).Null().WithMessage("Vector 2(X;Y;Z) should not be provided when Distribution is not 'Vector'");
                RuleFor(instance => instance.DirectionVector2.Y).Null().WithMessage("Vector 2(X;Y;Z) should not be provided when Distribution is not 'Vector'");
                RuleFor(instance => instance.DirectionVector2.Z).Null().WithMessage("Vector 2(X;Y;Z) should not be provided when Distribution is not 'Vector'");
            });

            //Required Properties
            RuleFor(x => x.Member).SetValidator(CreateRequiredWhenValidator<CurveForceAction>(
                                x => x.ForceAction,
                                "ForceAction",
                                CurveForceAction.Beam,
                                false,
                                x =>
                                {
                                    // The extra false argument and this clearing action go to the
                                    // base helper along with the Beam condition; the action
                                    // empties Member.
                                    x.Member = null;
                                    return;
                                }
                                ));

            RuleFor(x => x.MemberRib).SetValidator(CreateRequiredWhenValidator<CurveForceAction>(
                                x => x.ForceAction,
                                "ForceAction",
                                CurveForceAction.Rib,
                                false,
                                x =>
                                {
                                    // Same pattern as Member, keyed on the Rib force action.
                                    x.MemberRib = null;
                                    return;
                                }
                                ));


            // Member2D is tied to the Edge force action and has no clearing action.
            RuleFor(x => x.Member2D).SetValidator(CreateRequiredWhenValidator<CurveForceAction>(
                                x => x.ForceAction,
                                "ForceAction",
                                CurveForceAction.Edge));



            RuleFor(x => x.Edge).SetValidator(CreateRequiredWhenValidator(
                                (x, mapper) =>
                                {
                                    var forceAction = this.GetForceAction(x, mapper);
                                    // Edge is required for force actions other than Beam and Rib
                                    // only while no InternalEdge is given; either reference
                                    // satisfies that need.
                                    return forceAction is not (CurveForceAction.Beam or CurveForceAction.Rib) && x.InternalEdge == null;
                                }))
            .SetValidator(WhenConditionPerformAction(
                  (model, mapper) =>
                  {
                      var forceAction = this.GetForceAction(model, mapper);
                      // When InternalEdge is given but Edge is empty, Edge receives the marker -1.
                      // For example, Edge null with InternalEdge 5 gives Edge -1, which the
                      // InternalEdge rule below accepts.
                      return forceAction is not (CurveForceAction.Beam or CurveForceAction.Rib) && model.InternalEdge != null && !model.Edge.HasValue;
                  },
                  (model) =>
                  {
                      model.Edge = -1;
                  }));//Default value -1
            RuleFor(x => x.InternalEdge).SetValidator(CreateRequiredWhenValidator(
                                (x, mapper) =>
                                {
                                    var forceAction = this.GetForceAction(x, mapper);
                                    // InternalEdge is required only when Edge has no value,
                                    // mirroring the Edge rule.
                                    return forceAction is not (CurveForceAction.Beam or CurveForceAction.Rib) && !x.Edge.HasValue;
                                }))
            .SetValidator(CreateCannotHaveValueWhenValidator(
                                x => x.Edge.HasValue && x.Edge != -1));

            // A load must name its load case; empty text fails as well as null.
            RuleFor(x => x.LoadCase).NotEmpty();

            //Coordinate system
            RuleFor(x => x.CoordinateSystem).SetValidator(CreateEnumIsDefinedWithDefaultValidator<CoordinateSystem>(x =>
            {
                // The second validator is given Local, the Location selector and Projection, tying
                // the Local coordinate system to the Projection location.
                x.CoordinateSystem = "Global";
                return;
            }))
                .SetValidator(CreateEnumValueAllowedNotWhenValidator<CoordinateSystem, Location>(
                        CoordinateSystem.Local,
                        x => x.Location,
                        "Location",
                        Location.Projection));

            RuleFor(x => x.Location).SetValidator(
                CreateEnumIsDefinedWithDefaultValidator<Location>(x =>
                {
                    x.Location = "Length";
                    return;
                }));

            //CoordinateDefinition
            RuleFor(x => x.CoordinateDefinition).SetValidator(
                CreateEnumIsDefinedWithDefaultValidator<CoordinateDefinition>(x =>
                {
                    // The CoordinateDefinition default matters below, because StartPoint and
                    // EndPoint rules branch on Relative versus Absolute.
                    x.CoordinateDefinition = "Relative";
                    return;
                }));

            //Origin
            RuleFor(x => x.Origin).SetValidator(
                CreateEnumIsDefinedWithDefaultValidator<Origin>(x =>
                {
                    x.Origin = "FromStart";
                    return;
                }));

            //Extent
            RuleFor(x => x.Extent).SetValidator(
                CreateEnumIsDefinedWithDefaultValidator<ExtentOfForceOnBeam>(x =>
                {
                    x.Extent = "Full";
                    return;
                }));



            //Start point
            RuleFor(x => x.StartPoint)
                .SetValidator(CreateDefaultWhenValidator<CoordinateDefinition>(
                    x =>
                    {
                        // Relative rows default StartPoint to 0.0, Absolute rows must supply it,
                        // and Relative values must lie in 0 to 1. For example, Relative with 0.25
                        // passes and with 1.5 fails.
                        x.StartPoint = 0.0;
                        return;

                    },
                    x => x.CoordinateDefinition,
                    CoordinateDefinition.Relative))
                .SetValidator(CreateRequiredWhenValidator(
                           x => x.CoordinateDefinition,
                           "CoordinateDefinition",
                           CoordinateDefinition.Absolute))
                .SetValidator(CreateRangeWhenValidator(0, 1, x => x.CoordinateDefinition, "CoordinateDefinition", CoordinateDefinition.Relative));

            //End point
            RuleFor(x => x.EndPoint)
                .SetValidator(CreateDefaultWhenValidator<CoordinateDefinition>(
                    x =>
                    {
                        // EndPoint mirrors StartPoint with a default of 1.0, so an empty Relative
                        // row covers the whole length, 0.0 to 1.0.
                        x.EndPoint = 1.0;
                        return;

                    },
                    x => x.CoordinateDefinition,
                    CoordinateDefinition.Relative))
                .SetValidator(CreateRequiredWhenValidator(
                           x => x.CoordinateDefinition,
                           "CoordinateDefinition",
                           CoordinateDefinition.Absolute))
                .SetValidator(CreateRangeWhenValidator(0, 1, x => x.CoordinateDefinition, "CoordinateDefinition", CoordinateDefinition.Relative));


            //Eccentricity Ey & Ez
            RuleFor(x => x.EccentricityEy).SetValidator(CreateDefaultValidator(x =>
            {
                // The eccentricities are UnitsNet Length values, and their defaults are
                // Length.Zero rather than a bare number.
                x.EccentricityEy = Length.Zero;
                return;
            }));

            RuleFor(x => x.EccentricityEz).SetValidator(CreateDefaultValidator(x =>
            {
                x.EccentricityEz = Length.Zero;
                return;
            }));
        }
    }
}
