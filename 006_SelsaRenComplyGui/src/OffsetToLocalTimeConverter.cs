/*
 * Turns a bound DateTimeOffset into the machine's local time for display; null or any other value
 * type yields null, and converting back always yields null.
 */
using System;
using System.Windows.Data;

namespace SelsaRen.Comply.Gui
{
    public class OffsetToLocalTimeConverter : IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            try
            {
                // Unboxing throws on any value that is not a DateTimeOffset, and the catch below
                // turns that into null.
                var valueTime = (DateTimeOffset)value;

                return valueTime.ToLocalTime();
            }
            catch
            {
                return null;
            }
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
