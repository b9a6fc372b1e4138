/*
 * Builds the workbook-level validation message that lists worksheet names not accepted for import.
 * Each name is quoted and all are comma-joined into one string, which appears in the text and in a
 * tag.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;
using GarveNor.Validation.Messages;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.Messages
{
    public sealed class InvalidWorksheetNameMessageCreator : IInvalidWorksheetNameMessageCreator
    {
        public IValidationMessage Create(IReadOnlyCollection<string> notAcceptedSheetNames)
        {
            Guard.IsNotNull(notAcceptedSheetNames, nameof(notAcceptedSheetNames));
            // An empty collection is not accepted, so the message always names at least one sheet.
            Guard.HasAtLeastNElements(notAcceptedSheetNames, 1, nameof(notAcceptedSheetNames));

            // For example, Beams and Nodes give 'Beams', 'Nodes', and that same string is stored
            // under the InvalidSheetNames tag.
            string rootString = string.Join(", ", notAcceptedSheetNames.Select(name => $"'{name}'"));
            string validationMessage = $"The sheet name was not recognized as an object for import. Please check following names: {rootString}";
            string validatorName = "InvalidWorksheetNameValidator";

            var tags = new Dictionary<string, object>
            {
                {"InvalidSheetNames", rootString }
            };
            var message = new ValidationMessageBase("Workbook", validationMessage, validatorName, tags);
            return message;
        }
    }
}
