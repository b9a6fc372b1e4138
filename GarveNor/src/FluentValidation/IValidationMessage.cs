/*
 * One validation message: default text, error code, field name, and named values attached to it.
 */
using System.Collections.Generic;

namespace GarveNor.FluentValidation
{
    public interface IValidationMessage
    {
        string DefaultErrorMessage { get; }
        string ErrorMessageCode { get; }
        string FieldName { get; }
        IDictionary<string, object> MessageFields { get; }
    }
}
