namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters
{
    using System;

    using AnalysisDataModel.Enums;

    using Contracts.Mappers.Shared.Converters;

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
            // A null value falls through to the throw below, so an empty validity cell is an error
            // and never gets a default.
            if (excelValidity != null)
            {
                // Each case maps to the member with the same name, not by numeric value, so
                // reordering either enum does not break the mapping.
                switch (excelValidity.Value)
                {
                    case ExcelValidity.Validated:
                        return Validity.Validated;
                    case ExcelValidity.Estimated:
                        return Validity.Estimated;
                    case ExcelValidity.Calculated:
                        return Validity.Calculated;
                    case ExcelValidity.Developed:
                        return Validity.Developed;
                    case ExcelValidity.Measured:
                        return Validity.Measured;
                    case ExcelValidity.Specified:
                        return Validity.Specified;
                    case ExcelValidity.Standardized:
                        return Validity.Standardized;
                }
            }

            // Reached both for null and for any value that has no case above.
            throw new ArgumentOutOfRangeException(nameof(excelValidity), excelValidity, null);
        }

        /// <summary>
        /// Parses ADM validity to Excel validity.
        /// </summary>
        /// <param name="admValidity">ADM validity to parse.</param>
        /// <returns>Excel validity.</returns>
        public ExcelValidity? ToExcel(Validity admValidity)
        {
            switch (admValidity)
            {
                case Validity.Validated:
                    return ExcelValidity.Validated;
                case Validity.Estimated:
                    return ExcelValidity.Estimated;
                case Validity.Calculated:
                    return ExcelValidity.Calculated;
                case Validity.Developed:
                    return ExcelValidity.Developed;
                case Validity.Measured:
                    return ExcelValidity.Measured;
                case Validity.Specified:
                    return ExcelValidity.Specified;
                case Validity.Standardized:
                    return ExcelValidity.Standardized;
                default:
                    // Adding a Validity member without a case here makes export throw for that
                    // member.
                    throw new ArgumentOutOfRangeException(nameof(admValidity), admValidity, null);
            }
        }
    }
}
