/*
 * MvvmCross value converter that inverts a boolean in both directions, so true is shown as false
 * and editing false writes back true.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace ModelExchanger.Tools.GUI.Converters
{
    public class NegateBooleanConverter : MvxValueConverter<bool, bool>
    { 
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }

        protected override bool ConvertBack(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }
    }
}
