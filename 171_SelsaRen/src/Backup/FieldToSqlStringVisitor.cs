using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;

namespace SelsaRen.Backup
{
    /// <summary>
    /// Implements the fields visitor to be used in constructing sql with criteria
    /// Used to convert fields to a string representation that can be used in a sql expression
    /// </summary>
    internal partial class FieldToSqlStringVisitor : FieldToStringVisitor
    {
        /// <summary>
        /// The single quote char
        /// </summary>
        private static char SINGLE_QUOTE = '\'';

        /// <summary>
        /// The collate suffix
        /// </summary>
        private static string COLLATE_SUFFIX = " COLLATE ";

        /// <summary>
        /// Formats to be used with DateTime.ToString() to produce a string representation
        /// of a datetime value.  The index of the scale is the index in the formats array.
        /// For scales other than supported (>7), the format from index 7 is used.
        /// </summary>
        private static string[] DATE_TIME_SQL_FORMAT_BY_SCALE =
            new string[]
                {
                    "yyyyMMdd HH:mm:ss",
                    "yyyyMMdd HH:mm:ss.f",
                    "yyyyMMdd HH:mm:ss.ff",
                    "yyyyMMdd HH:mm:ss.fff",
                    "yyyyMMdd HH:mm:ss.ffff",
                    "yyyyMMdd HH:mm:ss.fffff",
                    "yyyyMMdd HH:mm:ss.ffffff",
                    "yyyyMMdd HH:mm:ss.fffffff"
                };

        /// <summary>
        /// Formats to be used with DateTimeOffset.ToString() to produce a string representation
        /// of a datetimeoffset value.  The index of the scale is the index in the formats array.
        /// For scales other than supported (>7), the format from index 7 is used.
        /// </summary>
        private static string[] DATE_TIME_OFFSET_SQL_FORMAT_BY_SCALE =
            new string[]
                {
                    "yyyyMMdd HH:mm:ss zzz",
                    "yyyyMMdd HH:mm:ss.f zzz",
                    "yyyyMMdd HH:mm:ss.ff zzz",
                    "yyyyMMdd HH:mm:ss.fff zzz",
                    "yyyyMMdd HH:mm:ss.ffff zzz",
                    "yyyyMMdd HH:mm:ss.fffff zzz",
                    "yyyyMMdd HH:mm:ss.ffffff zzz",
                    "yyyyMMdd HH:mm:ss.fffffff zzz"
                };

        /// <summary>
        /// Visits the field.
        /// </summary>
        /// <param name="field">The field.</param>
        public override object Visit(UncomparableFieldImplementation<SqlXml> field)
        {
            //for XML coercion not supported
            string value = (string)base.Visit( field );

            // XML goes through PrepareForSql with its column rather than through PutInQuotes.
            return PrepareForSql( value, field.Column );
        }

        /// <summary>
        /// Visits the field.
        /// </summary>
        /// <param name="field">The field.</param>
        public override object Visit(ComparableFieldImplementation<SqlGuid> field)
        {
            // The GUID text is sent as a quoted string literal, which SQL Server converts to
            // uniqueidentifier.
            return PutInQuotes( (string)base.Visit( field ) );
        }

        /// <summary>
        /// Visits the field.
        /// </summary>
        /// <param name="field">The field.</param>
        public override object Visit(ComparableFieldImplementation<TimeSpan> field)
        {
            // SQLNCLI9 has an issue in parameter coercion, so time is in a string format, 
            // which SQL server implicitly converts to a time value
            return PutInQuotes( (string)base.Visit( field ) );
        }

        /// <summary>
        /// Visits the field.
        /// </summary>
        /// <param name="field">The field.</param>
        public override object Visit(ComparableFieldImplementation<SqlString> field)
        {
            SqlString sqlstr = field.Value;

            // The Value of a null SqlString throws SqlNullValueException. The column is passed
            // along so PrepareForSql can work with column details.
            return PrepareForSql(sqlstr.Value, field.Column);
        }

        /// <summary>
        /// Visits this instance.
        /// </summary>
        /// <param name="field">The field.</param>
        public override object Visit(ComparableFieldImplementation<System.DateTimeOffset> field)
        {
            DateTimeOffset dt = field.Value;
            // The column scale indexes the format table. For example, scale 3 selects three
            // fractional digits, and an offset of two hours renders through zzz as +02:00.
            string format = GetDateTimeFormatByScale( DATE_TIME_OFFSET_SQL_FORMAT_BY_SCALE,
                (int)field.Column.Scale );
            // The InvariantCulture keeps separators and digits independent of the thread culture.
            // The unseparated yyyyMMdd date is read the same way by SQL Server under any language
            // or DATEFORMAT setting.
            return PutInQuotes( dt.ToString( format, CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Visits
        /// </summary>
        /// <param name="field">The field.</param>
        public override object Visit(ComparableFieldImplementation<SqlDateTime> field)
        {
            // The outer Value of a null SqlDateTime throws SqlNullValueException, so only non-null
            // values can reach this visitor.
            DateTime dt = field.Value.Value;
            string format = GetDateTimeFormatByScale( DATE_TIME_SQL_FORMAT_BY_SCALE,
                (int)field.Column.Scale );
            // The format comes from the same table as plain DateTime, so scale 0 drops the
            // fractional seconds completely.
            return PutInQuotes( dt.ToString( format, CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Visits
        /// </summary>
        /// <param name="field">The field.</param>
        public override object Visit(ComparableFieldImplementation<DateTime> field)
        {
            DateTime dt = field.Value;
            string format = GetDateTimeFormatByScale( DATE_TIME_SQL_FORMAT_BY_SCALE,
                (int)field.Column.Scale );
            return PutInQuotes( dt.ToString( format, CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Plain strings take the same path as SqlString values.
        /// </summary>
        public override object Visit(ComparableFieldImplementation<string> field)
        {
            return PrepareForSql( field.Value, field.Column );
        }

        /// <summary>
        /// Puts in quotes.
        /// </summary>
        /// <param name="value">The value.</param>
        private static string PutInQuotes(string value)
        {
            // The capacity is the value length plus the two quotes. Length is read first, so a
            // null value throws NullReferenceException.
            StringBuilder builder = new StringBuilder( value.Length + 2 );
            builder.Append( SINGLE_QUOTE );
            builder.Append( value );
            builder.Append( SINGLE_QUOTE );
            return builder.ToString();
        }

        /// <summary>
        /// Gets the date time SQL format.
        /// </summary>
        /// <param name="scale">The scale.</param>
        private static string GetDateTimeSqlFormat(int scale)
        {
            // This selects the DateTime pattern for a scale from the shared table.
            return GetDateTimeFormatByScale( DATE_TIME_SQL_FORMAT_BY_SCALE, scale );
        }

        /// <summary>
        /// Gets the date time offset SQL format.
        /// </summary>
        /// <param name="scale">The scale.</param>
        private static string GetDateTimeOffsetSqlFormat(int scale)
        {
            // This selects the DateTimeOffset pattern for a scale from the shared table.
            return GetDateTimeFormatByScale( DATE_TIME_OFFSET_SQL_FORMAT_BY_SCALE, scale );
        }

    }
}
