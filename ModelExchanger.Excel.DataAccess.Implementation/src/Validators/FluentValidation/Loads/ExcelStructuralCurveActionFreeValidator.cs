/*
 * Checks an Excel free curve load row with FluentValidation rules. Defaulted enum columns,
 * required fields, coordinate nodes and segment shapes are always checked; the two When blocks
 * then split on whether Direction maps to Vector. Both branch conditions call IsVectorDirection on
 * the same instance, so exactly one branch applies. In the vector branch the direction vectors are
 * required and the scalar values must be empty; in the other branch this is reversed. Edge shape
 * checks go through the base class, while coordinate node checks use a separately injected
 * service.
 */
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators;
using ModelExchanger.Excel.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Loads
{
    public sealed class ExcelStructuralCurveActionFreeValidator : ExcelBaseValidator<ExcelStructuralCurveActionFree>
    {
        public ExcelStructuralCurveActionFreeValidator(IEnumMapper enumMapper, IEdgeShapesValidatorService edgeShapesValidatorService, ICoordinateNodesValidatorService coordinateNodesValidatorService) 
            : base(enumMapper, edgeShapesValidatorService)
        {
            // Only this service is guarded here, since it is the one dependency the base
            // constructor does not receive; it is used once, at the instance-level rule below.
            Guard.IsNotNull(coordinateNodesValidatorService, nameof(coordinateNodesValidatorService));

            // Each enum column gets a validator built with an action that writes a fixed fallback
            // string back into the model.
            RuleFor(x => x.Type).SetValidator(CreateDefaultValidator(x => x.Type = "Standard"));
            RuleFor(x => x.Distribution).SetValidator(CreateEnumIsDefinedWithDefaultValidator<CurveDistribution>(x => x.Distribution = "Uniform"));
            RuleFor(x => x.Direction).SetValidator(CreateEnumIsDefinedWithDefaultValidator<ActionDirection>(x => x.Direction = "Z"));
            RuleFor(x => x.Validity).SetValidator(CreateEnumIsDefinedWithDefaultValidator<Validity>(x => x.Validity = "ZIsZero"));
            // Both bounds are tied to Validity through the same call with the FromTo value, and
            // each is given an action that clears its own property to null.
            RuleFor(x => x.ValidityFrom).SetValidator(CreateRequiredWhenValidator(x => x.Validity, "Validity", Validity.FromTo, false, x => x.ValidityFrom = null));
            RuleFor(x => x.ValidityTo).SetValidator(CreateRequiredWhenValidator(x => x.Validity, "Validity", Validity.FromTo, false, x => x.ValidityTo = null));

            RuleFor(x => x.LoadCase).NotEmpty();
            RuleFor(x => x.CoordinatesX).NotEmpty();
            RuleFor(x => x.CoordinatesY).NotEmpty();
            RuleFor(x => x.CoordinatesZ).NotEmpty();
            // The rule targets the whole row rather than one property, because the node check
            // needs all three coordinate columns together.
            RuleFor(x => x).SetValidator(new CoordinateNodesValidator(coordinateNodesValidatorService));
            // Two rules cover Segments: the shape check comes from the base class, and the
            // NotEmpty rule follows separately.
            RuleFor(x => x.Segments).SetValidator(CreateEdgeShapesValidator());
            RuleFor(x => x.Segments).NotEmpty();
            RuleFor(x => x.CoordinateSystem).SetValidator(
                CreateEnumIsDefinedWithDefaultValidator<CoordinateSystem>(x => x.CoordinateSystem = "Global"));
            RuleFor(x => x.Location).SetValidator(CreateEnumIsDefinedWithDefaultValidator<Location>(x => x.Location = "Length"));

            // IsVectorDirection is given the constructor's mapper, because the lambda runs at
            // validation time, after construction has finished.
            When(instance => IsVectorDirection(instance, enumMapper), () =>
            {
                RuleFor(instance => instance.DirectionVector.X).NotNull()
                   .WithMessage("Vector 1 is not correct The X part was not found. Make sure to specify all 3 parts X, Y and Z");
                RuleFor(instance => instance.DirectionVector.Y).NotNull()
                   .WithMessage("Vector 1 is not correct The Y part was not found. Make sure to specify all 3 parts X, Y and Z");
                RuleFor(instance => instance.DirectionVector.Z).NotNull()
                   .WithMessage("Vector 1 is not correct The Z part was not found. Make sure to specify all 3 parts X, Y and Z");

                // The mapped value is compared as a nullable, so a null from the mapper counts as
                // not Uniform. For example, Trapezoidal or an unmapped string both require Vector
                // 2, while Uniform needs only Vector 1.
                When(instance => (CurveDistribution?)enumMapper.StringToEnum(typeof(CurveDistribution), instance.Distribution) != CurveDistribution.Uniform,
                   () =>
                   {
                       RuleFor(instance => instance.DirectionVector2.X).NotNull()
                          .WithMessage("Vector 2 is not correct The X part was not found. Make sure to specify all 3 parts X, Y and Z");
                       RuleFor(instance => instance.DirectionVector2.Y).NotNull()
                          .WithMessage("Vector 2 is not correct The Y part was not found. Make sure to specify all 3 parts X, Y and Z");
                       RuleFor(instance => instance.DirectionVector2.Z).NotNull()
                          .WithMessage("Vector 2 is not correct The Z part was not found. Make sure to specify all 3 parts X, Y and Z");
                   });

                // With a vector direction, the magnitudes must come from the vectors, so any
                // scalar value is reported.
                RuleFor(instance => instance.Value1).Null()
                   .WithMessage("Value 1 should not be provided when Direction is 'Vector'");
                RuleFor(instance => instance.Value2).Null()
                   .WithMessage("Value 2 should not be provided when Direction is 'Vector'");
            });

            When(instance => !IsVectorDirection(instance, enumMapper), () =>
            {
                // Value1 is always needed off the vector branch; Value2 is needed only when
                // Distribution is Trapezoidal, and here no action is passed.
                RuleFor(instance => instance.Value1).NotNull();
                RuleFor(x => x.Value2).SetValidator(CreateRequiredWhenValidator(x => x.Distribution, "Distribution", CurveDistribution.Trapezoidal, false, null));

                // All six vector components must be empty, including Vector 2, whatever the
                // distribution is.
                RuleFor(instance => instance.DirectionVector.X).Null()
                   .WithMessage("Vector 1(X;Y;Z) should not be provided when Distribution is not 'Vector'");
                RuleFor(instance => instance.DirectionVector.Y).Null()
                   .WithMessage("Vector 1(X;Y;Z) should not be provided when Distribution is not 'Vector'");
                RuleFor(instance => instance.DirectionVector.Z).Null()
                   .WithMessage("Vector 1(X;Y;Z) should not be provided when Distribution is not 'Vector'");
                RuleFor(instance => instance.DirectionVector2.X).Null()
                   .WithMessage("Vector 2(X;Y;Z) should not be provided when Distribution is not 'Vector'");
                RuleFor(instance => instance.DirectionVector2.Y).Null()
                   .WithMessage("Vector 2(X;Y;Z) should not be provided when Distribution is not 'Vector'");
                RuleFor(instance => instance.DirectionVector2.Z).Null()
                   .WithMessage("Vector 2(X;Y;Z) should not be provided when Distribution is not 'Vector'");
            });
        }

        /// <summary>
        /// Maps the Direction string and returns true only for Vector. A null mapping returns
        /// false, so an unrecognised Direction is checked by the non-vector rules.
        /// </summary>
        private bool IsVectorDirection(ExcelStructuralCurveActionFree instance, IEnumMapper enumMapper)
        {
            ActionDirection? direction = (ActionDirection?)enumMapper.StringToEnum(typeof(ActionDirection), instance.Direction);
            if (direction != null)
            {
                return direction == ActionDirection.Vector;
            }

            return false;
        }
    }
}
