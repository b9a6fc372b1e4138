/*
 * Converter for FlexibleEnum<Load> that returns null for a null source and otherwise passes the
 * value to the generic FlexibleEnumToStringConverter<Load>.
 */
using AutoMapper;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
    public sealed class FlexibleEnumLoadToStringConverter : ITypeConverter<FlexibleEnum<Load>, string>
    {
        private readonly FlexibleEnumToStringConverter<Load> _converter;

        public FlexibleEnumLoadToStringConverter(FlexibleEnumToStringConverter<Load> converter)
        {
            _converter = converter.IsNotNull(nameof(converter));
        }

        public string Convert(FlexibleEnum<Load> source, string destination, ResolutionContext context)
        {
            // The generic converter casts its source to int without a null check, so null is
            // handled here first.
            if (source == null)
            {
                return null;
            }

            return _converter.Convert(source, destination, context);
        }
    }
}
