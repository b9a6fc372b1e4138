// Stand-in for MvvmCross's typed MvxValueConverter (package not served here): casts the values and calls the
// typed conversions a converter overrides.
using System;
using System.Globalization;

namespace MvvmCross.Converters
{
    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            this.Convert((TFrom)value, targetType, parameter, culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            this.ConvertBack((TTo)value, targetType, parameter, culture);

        protected abstract TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture);

        protected abstract TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture);
    }
}
