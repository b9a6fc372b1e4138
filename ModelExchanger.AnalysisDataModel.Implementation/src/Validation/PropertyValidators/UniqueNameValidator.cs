/*
 * Fails when another object of the same runtime type in the model already uses the object's name.
 * The lookup goes through the model's ObjectDictionary, keyed first by type and then by name. A
 * blank name fails. A type or name not yet in the dictionary passes. An existing entry passes only
 * in a mode other than Add, and only when that entry is the object itself. Objects that are not
 * StructuralAnalysisObjectBase always pass.
 */
using System;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Contracts;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators
{
	public sealed class UniqueNameValidator<TObject> : AnalysisObjectPropertyValidator<TObject, string> where TObject : IAnalysisObject
	{
		#region Public Properties

		public override string Name => nameof(UniqueNameValidator<TObject>);

		#endregion

        #region Constructors

        public UniqueNameValidator()
            : base("The name '{PropertyValue}' has already been used by another {ObjectType}")
        {
        }

        #endregion
        public override bool IsValid(ValidationContext<TObject> context, string propertyValue)
        {
            StructuralAnalysisObjectBase analysisObject = context.InstanceToValidate as StructuralAnalysisObjectBase;
            if (analysisObject != null)
            {
                if (analysisObject.Model == null)
                {
                    // A missing model raises an exception instead of returning a validation
                    // failure.
                    throw new InvalidOperationException("Object being validated has no model assigned!");
                }
                // The check reads analysisObject.Name rather than propertyValue, and a null, empty
                // or whitespace name always fails.
                if (String.IsNullOrWhiteSpace(analysisObject.Name))
                {
                    return false;
                }

                // same test as in the dictionary UniqueIdValidator
                var type = context.InstanceToValidate.GetType();

                // No entry for this type means no object of this type is registered yet, so the
                // name cannot clash.
                if(!analysisObject.Model.StructuralAnalysisModel.ObjectDictionary.ContainsKey(type))
                {
                    return true;
                }
                if (!analysisObject.Model.StructuralAnalysisModel.ObjectDictionary[type].ContainsKey(analysisObject.Name))
                {
                    return true;
                }
                // If the ValidationMode key is absent this is false, so any existing entry fails,
                // just as in Add mode.
                var checkInModelDictionary = (context.RootContextData.ContainsKey("ValidationMode") && (ValidationMode)context.RootContextData["ValidationMode"] != ValidationMode.Add);
                
                // Reference equality: in update and whole-model mode an object matches only its own registered
                // entry, never an equal copy.
                if (checkInModelDictionary && analysisObject == analysisObject.Model.StructuralAnalysisModel.ObjectDictionary[type][analysisObject.Name])
                {
                    return true;
                }
                else
                {
                    // ObjectType fills the template with the runtime type name, for example the
                    // concrete class of the object being validated.
                    context.MessageFormatter.AppendArgument("ObjectType", type.Name);
                    return false;
                }
            }
            return true;
        }
    }
}
