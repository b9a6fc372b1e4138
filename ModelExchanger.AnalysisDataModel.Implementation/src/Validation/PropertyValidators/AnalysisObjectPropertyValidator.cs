/*
 * Base for property validators that report one fixed message given by the subclass, returned as
 * the default template whatever the error code; a null or blank message is rejected.
 */
using GarveNor.CodeContracts;
using FluentValidation.Validators;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators
{
	public abstract class AnalysisObjectPropertyValidator<TObject,TValue> : PropertyValidator<TObject,TValue>
	{
		private readonly string errorMessage;

		protected override string GetDefaultMessageTemplate(string errorCode)
		{
			return errorMessage;
		}

		protected AnalysisObjectPropertyValidator(string errorMessage)
		{
			this.errorMessage = errorMessage.IsNotNullOrWhiteSpace(nameof(errorMessage));
		}
	}
}
