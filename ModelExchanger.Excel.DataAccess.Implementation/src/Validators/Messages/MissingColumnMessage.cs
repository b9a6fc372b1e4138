/*
 * Defines the message reported when an expected worksheet column is absent. The column header
 * serves as the message's first argument and its PropertyName tag, and both constructors give
 * MissingColumnValidator as the validator name.
 */
using System.Collections.Generic;
using GarveNor.Validation.Messages;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.Messages
{
    public sealed class MissingColumnMessage : ValidationMessageBase
    {
        public MissingColumnMessage(string columnHeader)
            : base(columnHeader, $"The column '{columnHeader}' was not present on the worksheet.", "MissingColumnValidator", new Dictionary<string, object>
            {
                ["PropertyName"] = columnHeader
            })
        {
        }

        /// <summary>
        /// Only the text differs from the first constructor, adding the version range; tags are
        /// identical. A null version is written as empty quotes.
        /// </summary>
        public MissingColumnMessage(string columnHeader, System.Version minVersion, System.Version maxVersion)
            : base(columnHeader,
                  $"The column '{columnHeader}' was not present on the worksheet. This column is currently applicable to version(s) from '{minVersion}' to '{maxVersion}'",
                  "MissingColumnValidator",
                  new Dictionary<string, object>
                  {
                      ["PropertyName"] = columnHeader
                  })
        {
        }
    }
}
