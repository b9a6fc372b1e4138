/*
 * Fails when the object's Id already appears in its model's id dictionary, unless the validation
 * mode lets the object match its own entry. Only StructuralAnalysisObjectBase instances are
 * checked; all other objects pass.
 */
using System;
using FluentValidation.Validators;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Contracts;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators
{
	public sealed class UniqueIdValidator<TObject> : PropertyValidator<TObject, Guid> where TObject : IAnalysisObject
	{
		#region Public Properties

		public override string Name => nameof(UniqueIdValidator<TObject>);

		#endregion

		#region Public Methods

		protected override string GetDefaultMessageTemplate(string errorCode)
		{
			return "The property '{PropertyName}' has value '{id}' which has already been used for another object.";
		}

        public override bool IsValid(FluentValidation.ValidationContext<TObject> context, Guid propertyValue)
        {
            StructuralAnalysisObjectBase analysisObject = context.InstanceToValidate as StructuralAnalysisObjectBase;
            if(analysisObject!=null)
            {
                if (analysisObject.Model == null)
                {
                    throw new InvalidOperationException("Object being validated has no model assigned!");
                }
                // The check uses analysisObject.Id, not propertyValue.
                if (analysisObject.Model.DictionaryById.ContainsKey(analysisObject.Id))
                {
                    // If the ValidationMode key is absent this is false, so it behaves like Add
                    // mode and any existing entry fails.
                    var checkInModelDictionay = (context.RootContextData.ContainsKey("ValidationMode") && (ValidationMode)context.RootContextData["ValidationMode"] != ValidationMode.Add);
                    // On insert, any existing entry fails, even the object itself; update and
                    // whole-model validation allow it.
                    if (checkInModelDictionay && analysisObject == analysisObject.Model.DictionaryById[analysisObject.Id])
                    {
                        return true;
                    }
                    else
                    {
                        context.MessageFormatter.AppendArgument("id", analysisObject.Id);
                        return false;
                    }
                    
                }
            }
            // An Id not yet in the dictionary, or an object that is not a
            // StructuralAnalysisObjectBase, passes.
            return true;
        }


        #endregion
    }
}
