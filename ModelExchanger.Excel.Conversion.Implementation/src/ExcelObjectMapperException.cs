using GarveNor.Exceptions;

namespace ModelExchanger.Excel.Conversion.Implementation
{
    /// <summary>
    /// Marks a single object that could not be mapped; the reader reports it as a validation error
    /// instead of letting it abort the import.
    /// </summary>
    public class ExcelObjectMapperException : ModelExchangerException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelObjectMapperException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ExcelObjectMapperException(string message) : base(message)
        {
        }
    }
}
