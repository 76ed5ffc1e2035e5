/*
 * Yields true when the value's integer form equals the parameter's; conversion works one way only.
 */
using System;
using Avalonia.Data.Converters;

namespace Camelot.Converters;

public class EnumToBooleanConverter : IValueConverter
{
    public object? Convert(object value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        // A null value or parameter becomes 0, so it matches an enum member numbered zero.
        return System.Convert.ToInt32(value) == System.Convert.ToInt32(parameter);
    }

    public object? ConvertBack(object value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
