/*
 * Maps validity values one to one, by member name, between the workbook enum and the analysis
 * model enum. The mapping covers five members: Both, PlusZ, MinusZ, FromTo and ZIsZero. Both
 * directions throw ArgumentOutOfRangeException for anything outside those five.
 */
namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters
{
    using System;

    using AnalysisDataModel.Enums;

    using ModelExchanger.Excel.Conversion.Implementation.Extensions;

    /// <summary>
    /// Converter for Validity.
    /// </summary>
    public sealed class ValidityConverter : IValidityConverter
    {
        /// <summary>
        /// Parses Excel validity to ADM validity.
        /// </summary>
        /// <param name="excelValidity">excel validity to parse.</param>
        /// <returns>ADM validity.</returns>
        public Validity ToADM(ExcelValidity? excelValidity)
        {
            // A null input skips the switch and, like any unlisted value, falls through to the
            // exception below instead of returning a default.
            if (excelValidity != null)
            {
                switch (excelValidity.Value)
                {
                    case ExcelValidity.Both:
                        return Validity.Both;
                    case ExcelValidity.PlusZ:
                        return Validity.PlusZ;
                    case ExcelValidity.MinusZ:
                        return Validity.MinusZ;
                    case ExcelValidity.FromTo:
                        return Validity.FromTo;
                    case ExcelValidity.ZIsZero:
                        return Validity.ZIsZero;
                }
            }

            // The exception carries the original input, including null, as its actual value.
            throw new ArgumentOutOfRangeException(nameof(excelValidity), excelValidity, null);
        }

        /// <summary>
        /// Parses ADM validity to Excel validity.
        /// </summary>
        /// <param name="admValidity">ADM validity to parse.</param>
        /// <returns>Excel validity.</returns>
        public ExcelValidity? ToExcel(Validity admValidity)
        {
            // Every path either returns one of the five members or throws, so this never gives
            // null despite the nullable return type.
            switch (admValidity)
            {
                case Validity.Both:
                    return ExcelValidity.Both;
                case Validity.PlusZ:
                    return ExcelValidity.PlusZ;
                case Validity.MinusZ:
                    return ExcelValidity.MinusZ;
                case Validity.FromTo:
                    return ExcelValidity.FromTo;
                case Validity.ZIsZero:
                    return ExcelValidity.ZIsZero;
                default:
                    throw new ArgumentOutOfRangeException(nameof(admValidity), admValidity, null);
            }
        }
    }
}
