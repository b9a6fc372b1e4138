/*
 * Validates a point support deformation: a load case and a point support are required, along with
 * a translation or rotation value, and the direction must fit whichever kind of value is given.
 */
using GarveNor.FluentValidation;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
	public sealed class StructuralPointSupportDeformationValidator : AnalysisObjectValidator<StructuralPointSupportDeformation>
	{
		public StructuralPointSupportDeformationValidator(IReferenceValidator<StructuralPointSupportDeformation> referenceValidator) : base(referenceValidator)
		{
			RuleFor(instance => instance.LoadCase).NotNull();
			RuleFor(instance => instance.PointSupport).NotNull();

			// ApplyConditionTo.CurrentValidator limits each When to the Must just before it, so
			// IsInEnum always runs; if both values are given, both set checks apply.
			RuleFor(instance => instance.Direction)
				.IsInEnum()
				.Must(value => StructuralPointSupportDeformation.DirectionsForTranslation.Contains(value))
				.When(instance => instance.Translation.HasValue, ApplyConditionTo.CurrentValidator)
				.WithShouldBeInRangeMessage(DeformationDirection.X, DeformationDirection.Z)
				.Must(value => StructuralPointSupportDeformation.DirectionsForRotation.Contains(value))
				.When(instance => instance.Rotation.HasValue, ApplyConditionTo.CurrentValidator)
				.WithShouldBeInRangeMessage(DeformationDirection.Rx, DeformationDirection.Rz);

			// These two rules together require at least one of the two values; when both are
			// missing, both errors are reported.
			RuleFor(instance => instance.Translation)
				.NotNull()
				.WithRequiredWhenMessage("'Rotation' is not provided.")
				.When(instance => !instance.Rotation.HasValue);
			RuleFor(instance => instance.Rotation)
				.NotNull()
				.WithRequiredWhenMessage("'Translation' is not provided.")
				.When(instance => !instance.Translation.HasValue);

		}

	}
}
