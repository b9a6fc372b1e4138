/*
 * Builds the validation message for a column header not recognized as an importable property,
 * which tells the user the column was skipped; the header also goes in as PropertyName.
 */
using System.Collections.Generic;
using GarveNor.Validation.Messages;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.Messages
{
    public sealed class InvalidColumnHeaderMessage : ValidationMessageBase
    {
        public InvalidColumnHeaderMessage(string fieldName) : base(fieldName,
            $"The column '{fieldName}' was not recognized as an property for import and has been skipped.",
            "InvalidColumnHeaderValidator", new Dictionary<string, object> { { "PropertyName", fieldName } })
        {
        }
    }
}
