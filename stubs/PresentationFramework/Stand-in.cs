// Stand-in for WPF's PresentationFramework at run time under Mono (which has no WPF): value converters.
using System;
using System.Globalization;
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
