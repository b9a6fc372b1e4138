using System.Collections.Generic;
using GarveNor.FluentValidation;

namespace GarveNor.Validation.Messages
{
    /// <summary>
    /// Validation message made of the field it is about, its text, its code and the values of its
    /// placeholders; base of the messages raised outside the validators.
    /// </summary>
    public class ValidationMessageBase : IValidationMessage
    {
        public string DefaultErrorMessage { get; }
        public string ErrorMessageCode { get; }
        public string FieldName { get; }
        public IDictionary<string, object> MessageFields { get; }

        public ValidationMessageBase(string fieldName, string message, string code, IDictionary<string, object> messageFields)
        {
            FieldName = fieldName;
            DefaultErrorMessage = message;
            ErrorMessageCode = code;
            MessageFields = messageFields;
        }
    }
}
