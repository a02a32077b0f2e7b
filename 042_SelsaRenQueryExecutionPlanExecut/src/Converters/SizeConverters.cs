using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Converters
{
    /// <summary>
    /// Shows a size given in bytes with the largest unit that keeps it at or above one (B, KB, MB, GB, TB).
    /// </summary>
    [DisplayName("Byte Row Size")]
    public class ByteRowSizeConverter : IValueConverter
    {
        public static ByteRowSizeConverter Instance { get; } = new ByteRowSizeConverter();

        internal static readonly string[] Units = { "B", "KB", "MB", "GB", "TB" };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return FormatSize(value, 0, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        internal static object FormatSize(object value, int unit, CultureInfo culture)
        {
            if (value == null || value is string)
                return value;
            double size;
            try
            {
                size = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return value;
            }
            while (Math.Abs(size) >= 1024 && unit < Units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return size.ToString(unit == 0 ? "#,0" : "#,0.##", culture ?? CultureInfo.CurrentCulture) + " " + Units[unit];
        }
    }

    /// <summary>
    /// Shows a size given in kilobytes with the largest unit that keeps it at or above one.
    /// </summary>
    [DisplayName("KB Row Size")]
    public class KBRowSizeConverter : IValueConverter
    {
        public static KBRowSizeConverter Instance { get; } = new KBRowSizeConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ByteRowSizeConverter.FormatSize(value, 1, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
