/*
 * Builds one validation message from the collection of worksheet names that were not accepted.
 */
using GarveNor.FluentValidation;
using System.Collections.Generic;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.Messages
{
    public interface IInvalidWorksheetNameMessageCreator
    {
        IValidationMessage Create(IReadOnlyCollection<string> notAcceptedSheetNames);
    }
}
