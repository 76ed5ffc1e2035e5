using System;
using Avalonia.Data.Converters;

namespace Camelot.Converters;

public class InverseEnumToBooleanConverter : IValueConverter
{
    public object? Convert(object value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        // Same integer comparison, negated. ConvertBack throws, so bindings using this must stay
        // one-way.
        var val1 = System.Convert.ToInt32(value);
        var val2 = System.Convert.ToInt32(parameter);
        return val1 != val2;
    }

    public object? ConvertBack(object value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
