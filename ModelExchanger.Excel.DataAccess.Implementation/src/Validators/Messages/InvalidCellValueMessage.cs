using System.Collections.Generic;
using GarveNor.Validation.Messages;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.Messages
{
    /// <summary>
    /// Raised for a cell whose text cannot be read as the type of its column; the row is skipped.
    /// </summary>
    public sealed class InvalidCellValueMessage : ValidationMessageBase
    {
        public InvalidCellValueMessage(string columnHeader, string cellValue, string expectedTypeName)
            : base(columnHeader,
                $"The value '{cellValue}' in the column '{columnHeader}' could not be read as {expectedTypeName}.",
                MessageType.InvalidFormatError.ToString(), new Dictionary<string, object>
                {
                    ["PropertyName"] = columnHeader,
                    ["PropertyValue"] = cellValue,
                    ["ExpectedTypeName"] = expectedTypeName
                })
        {
        }
    }
}
