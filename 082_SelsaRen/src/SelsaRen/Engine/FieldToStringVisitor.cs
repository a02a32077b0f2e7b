/*
 * Turns each field implementation into display text through one typed Visit overload per value
 * type, with IField as a fallback. Numeric and date formats are fixed in the static constructor
 * and applied with the invariant culture. Date and time formats are picked by the column's Scale
 * through GetDateTimeFormatByScale. Null byte data and null fields give NULL_STRING, while a null
 * SqlDateTime gives its own DATE_TIME_NULL text.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;

namespace SelsaRen.Engine
{
    internal partial class FieldToStringVisitor : IFieldVisitor,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<string>, object>,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<long>, object>,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<bool>, object>,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<DateTime>, object>,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<SqlDateTime>, object>,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<DateTimeOffset>, object>,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<decimal>, object>,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<SqlDouble>, object>,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<SqlMoney>, object>,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<SqlString>, object>,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<SqlSingle>, object>,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<SqlInt16>, object>,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<SqlInt32>, object>,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<TimeSpan>, object>,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<SqlByte>, object>,
        SelsaRen.Common.IVisitor<ComparableFieldImplementation<SqlGuid>, object>,
        SelsaRen.Common.IVisitor<IncomparableFieldImplementation<SqlBytes>, object>,
        SelsaRen.Common.IVisitor<IncomparableFieldImplementation<SqlXml>, object>,
        SelsaRen.Common.IVisitor<NullFieldImplementation, object>
    {
        // Text for a null SqlDateTime, which differs from the NULL_STRING that the other null
        // paths return.
        protected static string DATE_TIME_NULL;
        protected static string ZERO;
        protected static string ONE;
        protected static string DATE_ISO_FORMAT;
        // Indexed by fractional-second scale 0 to 7, where entry n has n "f" digits; for example,
        // scale 3 gives "yyyy-MM-dd HH:mm:ss.fff".
        protected static string[] DATE_TIME_ISO_FORMAT_BY_SCALE;
        // Same layout as the DateTime table, with "zzz" appending the signed hours and minutes
        // offset, such as +02:00.
        protected static string[] DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE;
        protected static string SINGLE_FORMAT;
        protected static string DOUBLE_FORMAT;
        protected static string MONEY_FORMAT;
        public virtual object Visit(NullFieldImplementation field)
        {
            return EngineUtility.NULL_STRING;
        }
        public virtual object Visit(IncomparableFieldImplementation<SqlBytes> field)
        {
            // Reading Value on a null SqlBytes throws SqlNullValueException, so a null value
            // gives the null text instead.
            if (field.Value.IsNull)
            {
                return EngineUtility.NULL_STRING;
            }
            return Utility.ConvertBytesToHexString(field.Value.Value);
        }
        public virtual object Visit(ComparableFieldImplementation<SqlGuid> field)
        {
            return field.Value.ToString();
        }
        public virtual object Visit(ComparableFieldImplementation<SqlByte> field)
        {
            return field.Value.ToSqlString().ToString();
        }
        public virtual object Visit(ComparableFieldImplementation<TimeSpan> field)
        {
            return field.Value.ToString();
        }
        public virtual object Visit(ComparableFieldImplementation<SqlInt32> field)
        {
            return field.Value.ToSqlString().ToString();
        }
        public virtual object Visit(ComparableFieldImplementation<SqlInt16> field)
        {
            return field.Value.ToSqlString().ToString();
        }
        // Reading Value on a null SqlSingle throws SqlNullValueException. The g8 format keeps up
        // to eight significant digits, so 1.23456789f prints as 1.2345679.
        public virtual object Visit(ComparableFieldImplementation<SqlSingle> field)
        {
            return field.Value.Value.ToString(SINGLE_FORMAT, CultureInfo.InvariantCulture);
        }
        public virtual object Visit(ComparableFieldImplementation<SqlString> field)
        {
            // Returns the raw string; reading Value on a null SqlString throws
            // SqlNullValueException.
            return field.Value.Value;
        }
        public virtual object Visit(ComparableFieldImplementation<SqlMoney> field)
        {
            // The f4 format always prints four decimals, so 12.5 becomes "12.5000".
            return field.Value.Value.ToString(MONEY_FORMAT, CultureInfo.InvariantCulture);
        }
        public virtual object Visit(ComparableFieldImplementation<SqlDouble> field)
        {
            // The g16 format keeps up to sixteen significant digits, so 1.0/3 prints as
            // 0.3333333333333333 and 0.1 prints as 0.1.
            return field.Value.Value.ToString(DOUBLE_FORMAT, CultureInfo.InvariantCulture);
        }
        public virtual object Visit(ComparableFieldImplementation<decimal> field)
        {
            // A decimal keeps its own scale when printed, so 1.50m gives "1.50".
            return field.Value.ToString(CultureInfo.InvariantCulture);
        }
        public virtual object Visit(ComparableFieldImplementation<DateTimeOffset> field)
        {
            DateTimeOffset value = field.Value;
            // The column's Scale picks how many fraction digits to show; for example, scale 3
            // selects the ".fff zzz" entry.
            int scale = field.Column.Scale;
            string dateTimeOffsetIsoFormat = GetDateTimeFormatByScale(DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE, scale);
            return value.ToString(dateTimeOffsetIsoFormat, CultureInfo.InvariantCulture);
        }
        public virtual object Visit(ComparableFieldImplementation<SqlDateTime> field)
        {
            SqlDateTime value;
            // Reads the field value once and tests it for null before Value is touched.
            if (!(value = field.Value).IsNull)
            {
                return value.Value.ToString(GetDateTimeIsoFormat(field.Column), CultureInfo.InvariantCulture);
            }
            return DATE_TIME_NULL;
        }
        public virtual object Visit(ComparableFieldImplementation<DateTime> field)
        {
            // Date columns ignore Scale and print only "yyyy-MM-dd".
            return field.Value.ToString(GetDateTimeIsoFormat(field.Column), CultureInfo.InvariantCulture);
        }
        public virtual object Visit(ComparableFieldImplementation<bool> field)
        {
            // Booleans print as the digits 1 and 0 rather than True and False.
            return field.Value ? ONE : ZERO;
        }
        public virtual object Visit(ComparableFieldImplementation<long> field)
        {
            // Unlike the floating-point overloads, no culture is passed here.
            return field.Value.ToString();
        }
        public virtual object Visit(ComparableFieldImplementation<string> field)
        {
            // Returned unchanged, so a null string stays null rather than becoming NULL_STRING.
            return field.Value;
        }
        // Fallback for fields with no dedicated overload; it relies on GetValue returning a
        // non-null object.
        public virtual object Visit(IField field)
        {
            return field.GetValue().ToString();
        }
        // A Date column gets the fixed date-only format; every other type gets the scale-indexed
        // DateTime format.
        protected static string GetDateTimeIsoFormat(IColumn column)
        {
            if (column.Type == DatabaseFieldType.Date)
            {
                return DATE_ISO_FORMAT;
            }
            return GetDateTimeFormatByScale(DATE_TIME_ISO_FORMAT_BY_SCALE, column.Scale);
        }
        // Performs the same lookup as the DateTimeOffset Visit above, but takes a bare scale
        // instead of a field.
        protected static string GetDateTimeOffsetIsoFormat(int scale)
        {
            return GetDateTimeFormatByScale(DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE, scale);
        }
        // Runs once, before any static member is first used, so every format is set before any
        // Visit runs.
        static FieldToStringVisitor()
        {
            DATE_TIME_NULL = "N/A";
            ZERO = "0";
            ONE = "1";
            DATE_ISO_FORMAT = "yyyy-MM-dd";
            DATE_TIME_ISO_FORMAT_BY_SCALE = new string[8];
            // HH is the 24-hour clock. The "f" specifiers truncate rather than round, so a time
            // ending in .1239 prints as .123 at scale 3.
            DATE_TIME_ISO_FORMAT_BY_SCALE[0] = "yyyy-MM-dd HH:mm:ss";
            DATE_TIME_ISO_FORMAT_BY_SCALE[1] = "yyyy-MM-dd HH:mm:ss.f";
            DATE_TIME_ISO_FORMAT_BY_SCALE[2] = "yyyy-MM-dd HH:mm:ss.ff";
            DATE_TIME_ISO_FORMAT_BY_SCALE[3] = "yyyy-MM-dd HH:mm:ss.fff";
            DATE_TIME_ISO_FORMAT_BY_SCALE[4] = "yyyy-MM-dd HH:mm:ss.ffff";
            DATE_TIME_ISO_FORMAT_BY_SCALE[5] = "yyyy-MM-dd HH:mm:ss.fffff";
            DATE_TIME_ISO_FORMAT_BY_SCALE[6] = "yyyy-MM-dd HH:mm:ss.ffffff";
            DATE_TIME_ISO_FORMAT_BY_SCALE[7] = "yyyy-MM-dd HH:mm:ss.fffffff";
            DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE = new string[8];
            DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE[0] = "yyyy-MM-dd HH:mm:ss zzz";
            DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE[1] = "yyyy-MM-dd HH:mm:ss.f zzz";
            DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE[2] = "yyyy-MM-dd HH:mm:ss.ff zzz";
            DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE[3] = "yyyy-MM-dd HH:mm:ss.fff zzz";
            DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE[4] = "yyyy-MM-dd HH:mm:ss.ffff zzz";
            DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE[5] = "yyyy-MM-dd HH:mm:ss.fffff zzz";
            DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE[6] = "yyyy-MM-dd HH:mm:ss.ffffff zzz";
            DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE[7] = "yyyy-MM-dd HH:mm:ss.fffffff zzz";
            SINGLE_FORMAT = "g8";
            DOUBLE_FORMAT = "g16";
            MONEY_FORMAT = "f4";
        }
    }
}
