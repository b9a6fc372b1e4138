/*
 * Builds the validation message for a group of numbered columns sharing one base name whose count
 * in the file differs from the expected count.
 */
using System.Collections.Generic;
using GarveNor.FluentValidation;
using GarveNor.Validation.Messages;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.Messages
{
    public sealed class IncorrectVariableColumnCountMessage : ValidationMessageBase
    {
        /// <summary>
        /// Expected count, base name and actual count go into the parameter dictionary under their
        /// own keys, alongside the formatted text.
        /// </summary>
        public IncorrectVariableColumnCountMessage(string columnBaseName, int expectedColumnCount,
            int actualColumnCount) : base(columnBaseName,
            $"There are supposed to be {expectedColumnCount} '{columnBaseName}' columns, but we found {actualColumnCount}",
            "IncorrectVariableColumnCountValidator", new Dictionary<string, object>
            {
                { "expectedColumnCount", expectedColumnCount },
                { "columnBaseName", columnBaseName },
                { "actualColumnCount", actualColumnCount }
            })
        {
        }
    }
}
