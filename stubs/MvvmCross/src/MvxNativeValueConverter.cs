// Stand-in for MvvmCross's WPF MvxNativeValueConverter (package not served here): a WPF IValueConverter over an
// MvvmCross converter, for XAML bindings.
using System;
using System.Globalization;
using System.Windows.Data;
using MvvmCross.Converters;

namespace MvvmCross.Platforms.Wpf.Converters
{
    public class MvxNativeValueConverter<TConverter> : IValueConverter
        where TConverter : IMvxValueConverter, new()
    {
        private readonly TConverter converter = new TConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            this.converter.Convert(value, targetType, parameter, culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            this.converter.ConvertBack(value, targetType, parameter, culture);
    }
}
