/*
 * Checks that the enum converters match an enum against a parameter read as an integer.
 */
using System.Globalization;
using Camelot.Converters;
using Camelot.ViewModels.Implementations.MainWindow.OperationsStates;

namespace Camelot.Tests;

public class ConvertersTests
{
    [Fact]
    public void ConvertersCompareTheEnumWithTheParameterAsIntegers()
    {
        var converter = new EnumToBooleanConverter();
        var inverseConverter = new InverseEnumToBooleanConverter();
        // Failed is the third member, so 2 and "2" match and 1 does not, and the inverse converter
        // gives the opposite each time.
        foreach (var (parameter, expected) in new (object, bool)[] { (2, true), ("2", true), (1, false) })
        {
            Assert.Equal(expected, converter.Convert(OperationState.Failed, typeof(bool), parameter, CultureInfo.InvariantCulture));
            Assert.Equal(!expected, inverseConverter.Convert(OperationState.Failed, typeof(bool), parameter, CultureInfo.InvariantCulture));
        }
    }
}
