/*
 * Shared base for point-action validators, holding the rules common to every reference kind;
 * derived constructors add reference-specific rules after this constructor runs.
 */
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Loads;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
	public abstract class StructuralPointActionValidator<TReference> : StructuralPointLoadValidator<StructuralPointAction<TReference>, Force, ActionDirection> where TReference : class, IPointStructuralReference
	{
		protected StructuralPointActionValidator(IReferenceValidator<StructuralPointAction<TReference>> referenceValidator) : base(referenceValidator)
		{
			// Reports a missing reference; derived validators guard their own rules on the same
			// condition.
			RuleFor(instance => instance.StructuralReference).NotNull();

			// Adds the shared load direction vector rules, typed to Force values.
			IHasLoadDirectionVectorValidationRules.AddLoadDirectionVectorValidationRules<StructuralPointAction<TReference>, Force>(this);
		}
	}
}
