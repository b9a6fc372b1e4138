/*
 * Wraps the boolean negation converter so it can be used as a native WPF converter.
 */
using MvvmCross.Converters;
using MvvmCross.Platforms.Wpf.Converters;

namespace ModelExchanger.Tools.GUI.Converters
{
    public class NegateBooleanConverterNative: MvxNativeValueConverter<NegateBooleanConverter>
    {
    }
}
