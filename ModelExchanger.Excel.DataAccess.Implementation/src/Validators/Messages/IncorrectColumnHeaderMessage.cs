/*
 * Builds the validation message for a file column header that matches the header defined in
 * another version instead of the one for the version being read.
 */
using System;
using System.Collections.Generic;
using GarveNor.Validation.Messages;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.Messages
{
    public sealed class IncorrectColumnHeaderMessage : ValidationMessageBase
    {
        /// <summary>
        /// The header found in the file serves as both the message's target and its PropertyName
        /// entry.
        /// </summary>
        public IncorrectColumnHeaderMessage(string headerInFile, Version versionForHeaderInFile,
            string headerForVersion, Version version)
            : base(headerInFile,
                $"The column '{headerInFile}' was not correct for SAF version '{version}'. It was matched with the header defined in version '{versionForHeaderInFile}'. The correct header should be '{headerForVersion}'",
                "IncorrectColumnHeaderMessage", new Dictionary<string, object> { { "PropertyName", headerInFile } })
        {
        }
    }
}
