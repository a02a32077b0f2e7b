/*
 * Turns DateTime values into fixed-width text in one of nine layouts, one static method per
 * layout, each writing digits one at a time into a char buffer instead of calling
 * DateTime.ToString. The nine methods share a one-entry cache held in the two static fields: each
 * rebuild stores the new string together with dt.Ticks, and a later call with the same ticks can
 * return the stored string. Because the cache is shared, the stored string may come from another
 * layout, so some methods also compare its length or a separator before reusing it. Reset clears
 * the cached ticks so the next call always rebuilds.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.DataDiff.Engine.Data
{
    /// <summary>
    /// Provides single DateTime values of a DateTime table entry
    /// Each value uses formatting template as stated in CM settings
    /// </summary>
    internal class FormatDateTimeHelper
    {
        /// <summary>
        /// Stores a last formatted value
        /// </summary>
        private static string lastFormattedValue = string.Empty;

        /// <summary>
        /// Stores last value read for a particular date time entry
        /// </summary>
        private static long lastTicks = -1;

        #region Datetime format values

        /// <summary>
        /// Format datetime as:
        /// yyyyMMdd
        /// </summary>
        public const string DateTimeFormat11 = "yyyyMMdd";

        /// <summary>
        /// Format datetime as:
        /// yyyyMMdd HH:mm:ss
        /// </summary>
        public const string DateTimeFormat12 = "yyyyMMdd HH:mm:ss";

        /// <summary>
        /// Format datetime as:
        /// yyyyMMdd HH:mm:ss.fff
        /// </summary>
        public const string DateTimeFormat13 = "yyyyMMdd HH:mm:ss.fff";

        /// <summary>
        /// Format datetime as:
        /// yyyy-MM-dd
        /// </summary>
        public const string DateTimeFormat21 = "yyyy-MM-dd";

        /// <summary>
        /// Format datetime as:
        /// yyyy-MM-dd HH:mm:ss
        /// </summary>
        public const string DateTimeFormat22 = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Format datetime as:
        /// yyyy-MM-dd HH:mm:ss.fff
        /// </summary>
        public const string DateTimeFormat23 = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// Format datetime as:
        /// MM/dd/yyyy
        /// </summary>
        public const string DateTimeFormat31 = "MM/dd/yyyy";

        /// <summary>
        /// Format datetime as:
        /// MM/dd/yyyy HH:mm:ss
        /// </summary>
        public const string DateTimeFormat32 = "MM/dd/yyyy HH:mm:ss";

        /// <summary>
        /// Format datetime as:
        /// MM/dd/yyyy HH:mm:ss.fff
        /// </summary>
        public const string DateTimeFormat33 = "MM/dd/yyyy HH:mm:ss.fff";

        #endregion

        #region DateTime formatting

        /// <summary>
        /// Formats datetime value as:
        /// yyyyMMdd
        /// </summary>
        /// <param name="dt">Date time value</param>
        /// <returns>Formatted date time value</returns>
        public static string FormatDateTimeSpecific11(DateTime dt)
        {
            // A hit returns the cached string without rebuilding it, when it has this layout's
            // length.
            if (dt.Ticks == lastTicks && lastFormattedValue.Length == 8)
            {
                return lastFormattedValue;
            }

            // The buffer is far larger than the eight characters written here; only the first pos
            // characters are turned into the result, so the unused tail never appears in the
            // output.
            char[] values = new char[256];

            int n, m, p, q;
            int pos = 0;
            // Splits the year into four digits by repeated DivRem, e.g. 2024: 2024/1000 gives n=2,
            // m=24; 24/100 gives m=0, p=24; 24/10 gives p=2, q=4, producing "2024". A year below
            // 1000, such as 987, gets a leading zero: "0987".
            n = Math.DivRem(dt.Year, 1000, out m);
            m = Math.DivRem(m, 100, out p);
            p = Math.DivRem(p, 10, out q);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = (char)(((int)'0') + p);
            values[pos++] = (char)(((int)'0') + q);

            // Month and day are always written as two digits, e.g. month 7 gives n=0, m=7 and so
            // "07".
            n = Math.DivRem(dt.Month, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            n = Math.DivRem(dt.Day, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            // The cached string is replaced before the ticks, and both are assigned on every
            // rebuild, so the next call compares against this exact pair.
            lastFormattedValue = new string(values, 0, pos);
            lastTicks = dt.Ticks;
            return lastFormattedValue;
        }

        /// <summary>
        /// Formats datetime value as:
        /// yyyyMMdd HH:mm:ss
        /// </summary>
        /// <param name="dt">Date time value</param>
        /// <returns>Formatted date time value</returns>
        public static string FormatDateTimeSpecific12(DateTime dt)
        {
            // A hit returns the cached string only when it has this layout's length, as the cache
            // is shared with the other format methods.
            if (dt.Ticks == lastTicks && lastFormattedValue.Length == 17)
            {
                return lastFormattedValue;
            }

            char[] values = new char[256];

            int n, m, p, q;
            int pos = 0;
            n = Math.DivRem(dt.Year, 1000, out m);
            m = Math.DivRem(m, 100, out p);
            p = Math.DivRem(p, 10, out q);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = (char)(((int)'0') + p);
            values[pos++] = (char)(((int)'0') + q);

            n = Math.DivRem(dt.Month, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            n = Math.DivRem(dt.Day, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            // Hours come from DateTime.Hour, so they run 0 to 23 and are written as two digits
            // with no AM/PM marker, e.g. 9 gives "09".
            values[pos++] = ' ';
            n = Math.DivRem(dt.Hour, 10, out m);

            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = ':';
            n = Math.DivRem(dt.Minute, 10, out m);

            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = ':';
            n = Math.DivRem(dt.Second, 10, out m);

            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            // The result is always 17 characters (8 for the date, 1 space, 8 for the time), the
            // length the cache check at the top of this method looks for.
            lastFormattedValue = new string(values, 0, pos);
            lastTicks = dt.Ticks;
            return lastFormattedValue;
        }

        /// <summary>
        /// Formats datetime value as:
        /// yyyyMMdd HH:mm:ss.fff
        /// </summary>
        /// <param name="dt">Date time value</param>
        /// <returns>Formatted date time value</returns>
        public static string FormatDateTimeSpecific13(DateTime dt)
        {
            // A cached string of 21 characters can only come from this layout, since the other
            // eight layouts produce 8, 17, 10, 19 or 23 characters.
            if (dt.Ticks == lastTicks && lastFormattedValue.Length == 21)
            {
                return lastFormattedValue;
            }

            // Only 21 of the 256 characters are filled; pos counts how many.
            char[] values = new char[256];

            int n, m, p, q;
            int pos = 0;
            n = Math.DivRem(dt.Year, 1000, out m);
            m = Math.DivRem(m, 100, out p);
            p = Math.DivRem(p, 10, out q);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = (char)(((int)'0') + p);
            values[pos++] = (char)(((int)'0') + q);

            n = Math.DivRem(dt.Month, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            n = Math.DivRem(dt.Day, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = ' ';
            n = Math.DivRem(dt.Hour, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = ':';
            n = Math.DivRem(dt.Minute, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = ':';
            n = Math.DivRem(dt.Second, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = '.';
            // Splits the milliseconds into three digits, e.g. 45: 45/100 gives n=0, m=45; 45/10
            // gives m=4, p=5, producing "045". Ticks below one millisecond are dropped, so two
            // values that differ only there give the same text but still rebuild, since the cache
            // key is the full tick count.
            n = Math.DivRem(dt.Millisecond, 100, out m);
            m = Math.DivRem(m, 10, out p);

            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = (char)(((int)'0') + p);

            lastFormattedValue = new string(values, 0, pos);
            lastTicks = dt.Ticks;
            return lastFormattedValue;
        }

        /// <summary>
        /// Formats datetime value as:
        /// yyyy-MM-dd
        /// </summary>
        /// <param name="dt">Date time value</param>
        /// <returns>Formatted date time value</returns>
        public static string FormatDateTimeSpecific21(DateTime dt)
        {
            // The cache is shared with the other format methods, so a hit is used only when the
            // cached text has this dashed layout.
            if (dt.Ticks == lastTicks && lastFormattedValue.Length == 10 && lastFormattedValue[4] == '-')
            {
                return lastFormattedValue;
            }

            // The same digit-building steps as the compact layouts, with '-' inserted after the
            // year and after the month.
            char[] values = new char[256];

            int n, m, p, q;
            int pos = 0;
            n = Math.DivRem(dt.Year, 1000, out m);
            m = Math.DivRem(m, 100, out p);
            p = Math.DivRem(p, 10, out q);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = (char)(((int)'0') + p);
            values[pos++] = (char)(((int)'0') + q);
            // The dash sits at index 4 of the result, which lets the cache check tell this layout
            // apart from the MM/dd/yyyy layout, whose index 4 holds a day digit and which is also
            // 10 characters long.
            values[pos++] = '-';

            n = Math.DivRem(dt.Month, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = '-';

            n = Math.DivRem(dt.Day, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            // The result is always 10 characters, e.g. 2024-07-05 for the fifth of July 2024.
            lastFormattedValue = new string(values, 0, pos);
            lastTicks = dt.Ticks;
            return lastFormattedValue;
        }

        /// <summary>
        /// Formats datetime value as:
        /// yyyy-MM-dd HH:mm:ss
        /// </summary>
        /// <param name="dt">Date time value</param>
        /// <returns>Formatted date time value</returns>
        public static string FormatDateTimeSpecific22(DateTime dt)
        {
            if (dt.Ticks == lastTicks)
            {
                return lastFormattedValue;
            }

            char[] values = new char[256];

            int n, m, p, q;
            int pos = 0;
            // Date part is built exactly as in the yyyy-MM-dd method, then a space and the time
            // follow.
            n = Math.DivRem(dt.Year, 1000, out m);
            m = Math.DivRem(m, 100, out p);
            p = Math.DivRem(p, 10, out q);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = (char)(((int)'0') + p);
            values[pos++] = (char)(((int)'0') + q);
            values[pos++] = '-';

            n = Math.DivRem(dt.Month, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = '-';
            n = Math.DivRem(dt.Day, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            // The space separates date and time; the time part matches the other HH:mm:ss layouts
            // digit for digit.
            values[pos++] = ' ';
            n = Math.DivRem(dt.Hour, 10, out m);

            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = ':';
            n = Math.DivRem(dt.Minute, 10, out m);

            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = ':';
            n = Math.DivRem(dt.Second, 10, out m);

            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            

            // Here pos is 19: 10 for the date, 1 space and 8 for the time.
            lastFormattedValue = new string(values, 0, pos);
            lastTicks = dt.Ticks;

            return lastFormattedValue;
        }

        /// <summary>
        /// Formats datetime value as:
        /// yyyy-MM-dd HH:mm:ss.fff
        /// </summary>
        /// <param name="dt">Date time value</param>
        /// <returns>Formatted date time value</returns>
        public static string FormatDateTimeSpecific23(DateTime dt)
        {
            if (dt.Ticks == lastTicks)
            {
                return lastFormattedValue;
            }

            char[] values = new char[256];

            int n, m, p, q;
            int pos = 0;
            // Same date and time steps as the HH:mm:ss dashed layout, extended with a three-digit
            // fraction below.
            n = Math.DivRem(dt.Year, 1000, out m);
            m = Math.DivRem(m, 100, out p);
            p = Math.DivRem(p, 10, out q);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = (char)(((int)'0') + p);
            values[pos++] = (char)(((int)'0') + q);
            values[pos++] = '-';

            n = Math.DivRem(dt.Month, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = '-';
            n = Math.DivRem(dt.Day, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = ' ';
            n = Math.DivRem(dt.Hour, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = ':';
            n = Math.DivRem(dt.Minute, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = ':';
            n = Math.DivRem(dt.Second, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = '.';
            // Milliseconds range from 0 to 999, so the three digits never overflow, e.g. 999 gives
            // n=9, m=99 then m=9, p=9.
            n = Math.DivRem(dt.Millisecond, 100, out m);
            m = Math.DivRem(m, 10, out p);

            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = (char)(((int)'0') + p);
            

            // Here pos is 23: 19 for date and time, one '.', and three millisecond digits.
            lastFormattedValue = new string(values, 0, pos);
            lastTicks = dt.Ticks;

            return lastFormattedValue;
        }

        /// <summary>
        /// Formats datetime value as:
        /// MM/dd/yyyy
        /// </summary>
        /// <param name="dt">Date time value</param>
        /// <returns>Formatted date time value</returns>
        public static string FormatDateTimeSpecific31(DateTime dt)
        {
            if (dt.Ticks == lastTicks)
            {
                return lastFormattedValue;
            }

            char[] values = new char[256];

            int n, m, p, q;
            int pos = 0;

            // This layout starts with the month, then the day, and places the four-digit year
            // last.
            n = Math.DivRem(dt.Month, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = '/';

            n = Math.DivRem(dt.Day, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = '/';
            // The year digits are produced with the same DivRem chain as in the year-first
            // layouts, only later in the buffer.
            n = Math.DivRem(dt.Year, 1000, out m);
            m = Math.DivRem(m, 100, out p);
            p = Math.DivRem(p, 10, out q);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = (char)(((int)'0') + p);
            values[pos++] = (char)(((int)'0') + q);
            
            // The result is always 10 characters, e.g. 07/05/2024 for the fifth of July 2024; the
            // slashes are written literally, so the output does not depend on the current
            // culture's date separator, unlike "/" in a .NET custom format string.
            lastFormattedValue = new string(values, 0, pos);
            lastTicks = dt.Ticks;

            return lastFormattedValue;
        }

        /// <summary>
        /// Formats datetime value as:
        /// MM/dd/yyyy HH:mm:ss
        /// </summary>
        /// <param name="dt">Date time value</param>
        /// <returns>Formatted date time value</returns>
        public static string FormatDateTimeSpecific32(DateTime dt)
        {
            if (dt.Ticks == lastTicks)
            {
                return lastFormattedValue;
            }

            char[] values = new char[256];

            int n, m, p, q;
            int pos = 0;

            // Month, day and year are written in that order before the time, as in the MM/dd/yyyy
            // method.
            n = Math.DivRem(dt.Month, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = '/';

            n = Math.DivRem(dt.Day, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = '/';
            n = Math.DivRem(dt.Year, 1000, out m);
            m = Math.DivRem(m, 100, out p);
            p = Math.DivRem(p, 10, out q);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = (char)(((int)'0') + p);
            values[pos++] = (char)(((int)'0') + q);

            // The colons are also literal characters, whereas ':' in a .NET custom format string
            // stands for the culture's time separator.
            values[pos++] = ' ';
            n = Math.DivRem(dt.Hour, 10, out m);
            
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            
            values[pos++] = ':';
            n = Math.DivRem(dt.Minute, 10, out m);
            
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = ':';
            n = Math.DivRem(dt.Second, 10, out m);

            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            // Here pos is 19, the same length as the dashed HH:mm:ss layout even though the field
            // order differs.
            lastFormattedValue = new string(values, 0, pos);
            lastTicks = dt.Ticks;

            return lastFormattedValue;
        }

        /// <summary>
        /// Formats datetime value as:
        /// MM/dd/yyyy HH:mm:ss.fff
        /// </summary>
        /// <param name="dt">Date time value</param>
        /// <returns>Formatted date time value</returns>
        public static string FormatDateTimeSpecific33(DateTime dt)
        {
            if (dt.Ticks == lastTicks)
            {
                return lastFormattedValue;
            }

            char[] values = new char[256];

            int n, m, p, q;
            int pos = 0;

            // Builds the month-first date, then the 24-hour time, then the millisecond fraction,
            // reusing n, m, p and q for each part.
            n = Math.DivRem(dt.Month, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = '/';

            n = Math.DivRem(dt.Day, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = '/';
            n = Math.DivRem(dt.Year, 1000, out m);
            m = Math.DivRem(m, 100, out p);
            p = Math.DivRem(p, 10, out q);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = (char)(((int)'0') + p);
            values[pos++] = (char)(((int)'0') + q);

            values[pos++] = ' ';
            n = Math.DivRem(dt.Hour, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = ':';
            n = Math.DivRem(dt.Minute, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            values[pos++] = ':';
            n = Math.DivRem(dt.Second, 10, out m);
            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);

            // Same millisecond split as in the other .fff layouts, e.g. 120 gives "120" and 7
            // gives "007".
            values[pos++] = '.';
            n = Math.DivRem(dt.Millisecond, 100, out m);
            m = Math.DivRem(m, 10, out p);

            values[pos++] = (char)(((int)'0') + n);
            values[pos++] = (char)(((int)'0') + m);
            values[pos++] = (char)(((int)'0') + p);
            
            // Here pos is 23, the same length as the dashed .fff layout.
            lastFormattedValue = new string(values, 0, pos);
            lastTicks = dt.Ticks;

            return lastFormattedValue;
        }

        /// <summary>
        /// Reset date time values stored
        /// </summary>
        public static void Reset() 
        {
            // DateTime.Ticks is never negative, so -1 cannot equal any dt.Ticks and every format
            // method rebuilds on its next call; the stale string stays in lastFormattedValue until
            // that call replaces it.
            lastTicks = -1;
        }

        #endregion
    }
}
