using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Converters
{
    /// <summary>
    /// Puts a space between the words of a joined name: "NestedLoops" shows as "Nested Loops".
    /// </summary>
    [DisplayName("Split Words")]
    public class SplitWordsConverter : IValueConverter
    {
        public static SplitWordsConverter Instance { get; } = new SplitWordsConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : Regex.Replace(value.ToString(), "([a-z])([A-Z])", "$1 $2");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Shows a number with group separators and at most three decimals.
    /// </summary>
    [DisplayName("Numeric")]
    public class NumericConverter : IValueConverter
    {
        public static NumericConverter Instance { get; } = new NumericConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is IFormattable number && !(value is DateTime) && !(value is Enum))
                return number.ToString("#,0.###", culture ?? CultureInfo.CurrentCulture);
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Shows a floating point number with all its digits and no exponent.
    /// </summary>
    [DisplayName("Exact Double")]
    public class ExactDoubleConverter : IValueConverter
    {
        public static ExactDoubleConverter Instance { get; } = new ExactDoubleConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double || value is float || value is decimal)
                return ((IFormattable)value).ToString("0.############################", culture ?? CultureInfo.CurrentCulture);
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
