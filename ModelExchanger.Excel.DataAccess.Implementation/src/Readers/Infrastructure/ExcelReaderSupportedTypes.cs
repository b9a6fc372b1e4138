/*
 * Value kinds a reader handles, as combinable bit flags.
 */
using System;

namespace ModelExchanger.Excel.DataAccess.Implementation.Readers.Infrastructure
{
    [Flags]
    internal enum ExcelReaderSupportedTypes
    {
        /// <summary>
        /// String is zero, so HasFlag(String) is always true; detect it by equality.
        /// </summary>
        String = 0,
        Double = 1,
        Integer = 2,
        Guid = 4,
        DateTime = 8,
        Version = 32,
        Array = 64
    }
}
