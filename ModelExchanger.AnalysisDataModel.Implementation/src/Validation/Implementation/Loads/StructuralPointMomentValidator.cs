/*
 * Shared base for point-moment validators: it fixes the point-load validator to Torque values and
 * MomentDirection directions, lets subclasses choose the point reference type, and requires a
 * structural reference.
 */
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Loads;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
	public abstract class StructuralPointMomentValidator<TReference> : StructuralPointLoadValidator<StructuralPointMoment<TReference>, Torque, MomentDirection>
		where TReference: IPointStructuralReference
	{
		protected StructuralPointMomentValidator(IReferenceValidator<StructuralPointMoment<TReference>> referenceValidator) : base(referenceValidator)
		{
			// Subclasses rely on this rule to report a missing reference, so their own reference
			// checks only need a null guard.
			RuleFor(instance => instance.StructuralReference).NotNull();
		}
	}
}
