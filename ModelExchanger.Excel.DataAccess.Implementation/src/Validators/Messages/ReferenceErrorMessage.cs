using System.Collections.Generic;
using GarveNor.Validation.Messages;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.Messages
{
    /// <summary>
    /// Raised when a reference cell names an object that is not on the worksheet of the referenced
    /// type; the referencing object is left out of the model.
    /// </summary>
    public sealed class ReferenceErrorMessage : ValidationMessageBase
    {
        /// <summary>
        /// The reference name is the single name that was not found; when it is null the whole cell
        /// value is that name.
        /// </summary>
        public ReferenceErrorMessage(string columnHeader, object value, string targetWorksheet, string referenceName)
            : base(columnHeader,
                $"The column '{columnHeader}' refers to '{referenceName ?? value}', which was not found on the worksheet '{targetWorksheet}'.",
                MessageType.ReferenceError.ToString(), new Dictionary<string, object>
                {
                    ["PropertyName"] = columnHeader,
                    ["PropertyValue"] = value,
                    ["Worksheet"] = targetWorksheet
                })
        {
        }
    }
}
