/*
 * Builds the validation message for a numbered column whose index does not occur among the indexes
 * of its related master columns.
 */
using System.Collections.Generic;
using GarveNor.FluentValidation;
using GarveNor.Validation.Messages;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.Messages
{
    public sealed class IncorrectVariableColumnIndexMessage : ValidationMessageBase
    {
        /// <summary>
        /// The message targets the base column header; for example base 'Load', master 'Case' and
        /// index 3 tell the user to fix or remove the 'Load 3' column.
        /// </summary>
        public IncorrectVariableColumnIndexMessage(string masterColumnHeader, string baseColumnHeader,
            int wrongIndex) : base(baseColumnHeader,
            $"Incorrect index with value {wrongIndex} in the '{baseColumnHeader}' columns. The '{masterColumnHeader}' columns do not have this index. Please correct the index of the '{baseColumnHeader} {wrongIndex}' column or remove it.",
            "IncorrectVariableColumnIndexValidator", new Dictionary<string, object>
            {
                { "masterColumnHeader", masterColumnHeader }, { "baseColumnHeader", baseColumnHeader },
                { "wrongIndex", wrongIndex }
            })
        {
        }
    }
}
