/*
 * Turns each concrete field class into text and returns it as an object. A field's Accept routes
 * to the Visit overload matching its exact class, such as ComparableFieldImplementation<SqlInt32>,
 * UncomparableFieldImplementation<SqlBytes> or NullFieldImplementation. Numbers are formatted with
 * the invariant culture and fixed format strings, so the output does not depend on machine locale.
 * Date and time values pick a format from the column's scale through GetDateTimeFormatByScale.
 * Every method is virtual, so a derived visitor can replace single conversions.
 */
#region Using directives

using System;
using System.Globalization;
using System.Data.SqlTypes;

using SelsaRen.Common;
using SelsaRen.Engine;

#endregion

#pragma warning disable 1591

namespace SelsaRen.Backup
{
    #region Visitor implementation

	internal partial class FieldToStringVisitor :
		SelsaRen.Engine.IFieldVisitor,
		IVisitor<ComparableFieldImplementation<String>, System.Object>,
		IVisitor<ComparableFieldImplementation<Boolean>, System.Object>,
		IVisitor<ComparableFieldImplementation<DateTime>, System.Object>,
		IVisitor<ComparableFieldImplementation<SqlDateTime>, System.Object>,
		IVisitor<ComparableFieldImplementation<DateTimeOffset>, System.Object>,
		IVisitor<ComparableFieldImplementation<Decimal>, System.Object>,
		IVisitor<ComparableFieldImplementation<SqlDouble>, System.Object>,
		IVisitor<ComparableFieldImplementation<SqlMoney>, System.Object>,
		IVisitor<ComparableFieldImplementation<SqlString>, System.Object>,
		IVisitor<ComparableFieldImplementation<SqlSingle>, System.Object>,
		IVisitor<ComparableFieldImplementation<SqlInt16>, System.Object>,
		IVisitor<ComparableFieldImplementation<SqlInt32>, System.Object>,
		IVisitor<ComparableFieldImplementation<Int64>, System.Object>,
		IVisitor<ComparableFieldImplementation<TimeSpan>, System.Object>,
		IVisitor<ComparableFieldImplementation<SqlByte>, System.Object>,
		IVisitor<ComparableFieldImplementation<SqlGuid>, System.Object>,
		IVisitor<UncomparableFieldImplementation<SqlBytes>, System.Object>,
		IVisitor<UncomparableFieldImplementation<SqlXml>, System.Object>,
		IVisitor<NullFieldImplementation, System.Object>
	{
		/// <summary>
		/// Every null field prints as NULL_STRING, whatever the column type.
		/// </summary>
		public virtual System.Object Visit(SelsaRen.Backup.NullFieldImplementation field)
        {
			return NULL_STRING;
		}

		/// <summary>
		/// Renders the underlying byte array of the SqlBytes as hex text through
		/// Utility.ConvertBytesToHexString.
		/// </summary>
		public virtual System.Object Visit(SelsaRen.Backup.UncomparableFieldImplementation<System.Data.SqlTypes.SqlBytes> field)
        {
			return SelsaRen.Engine.Utility.ConvertBytesToHexString(field.Value.Value);
		}

		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.Data.SqlTypes.SqlGuid> field)
        {
			SqlGuid val = field.Value;
			return val.ToString();
		}

		/// <summary>
		/// Goes through ToSqlString, so the text follows SqlTypes conversion rules.
		/// </summary>
		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.Data.SqlTypes.SqlByte> field)
        {
			SqlByte val = field.Value;
			return val.ToSqlString().ToString();
		}

		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.TimeSpan> field)
        {
			TimeSpan val = field.Value;
			return val.ToString();
		}

		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.Data.SqlTypes.SqlInt32> field)
        {
			SqlInt32 val = field.Value;
			return val.ToSqlString().ToString();
		}

		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.Data.SqlTypes.SqlInt16> field)
        {
			SqlInt16 val = field.Value;
			return val.ToSqlString().ToString();
		}

		/// <summary>
		/// "g7" keeps at most 7 significant digits, for example 3.14159274f becomes "3.141593", and
		/// the invariant culture always gives '.' as the decimal separator.
		/// </summary>
		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.Data.SqlTypes.SqlSingle> field)
        {
			SqlSingle val = field.Value;
			return val.Value.ToString(SINGLE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Returns the plain string content, with no quoting or escaping.
		/// </summary>
		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.Data.SqlTypes.SqlString> field)
        {
			SqlString val = field.Value;
			return val.Value;
		}

		/// <summary>
		/// "f4" always writes four decimals, for example 12.5 becomes "12.5000".
		/// </summary>
		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.Data.SqlTypes.SqlMoney> field)
        {
			SqlMoney val = field.Value;
			return val.Value.ToString(MONEY_FORMAT, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// "g15" keeps at most 15 significant digits, for example 0.1 prints as "0.1" rather than
		/// with binary rounding noise.
		/// </summary>
		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.Data.SqlTypes.SqlDouble> field)
        {
			SqlDouble val = field.Value;
			return val.Value.ToString(DOUBLE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Decimal's invariant ToString keeps the stored scale, so 1.50m prints as "1.50".
		/// </summary>
		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.Decimal> field)
        {
			System.Decimal val = field.Value;
			return val.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.DateTimeOffset> field)
		{
			DateTimeOffset val = field.Value;

			// The column scale chooses how many fractional-second digits to print. Scale 3 picks
			// "yyyy-MM-dd HH:mm:ss.fff zzz", which writes milliseconds followed by the offset as
			// +hh:mm.
			String format = GetDateTimeFormatByScale(
				DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE,
				field.Column.Scale
				);

			return val.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
		}

		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.Data.SqlTypes.SqlDateTime> field)
        {
			SqlDateTime val = field.Value;

			// Unwraps to a DateTime so it shares the same scale-driven formats as the DateTime
			// overload.
			DateTime dateTime = val.Value;

			String format = GetDateTimeFormatByScale(
				DATE_TIME_ISO_FORMAT_BY_SCALE,
				field.Column.Scale
				);

			return dateTime.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
		}

		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.DateTime> field)
		{
			DateTime val = field.Value;

			String format = GetDateTimeFormatByScale(
				DATE_TIME_ISO_FORMAT_BY_SCALE,
				field.Column.Scale
				);

			return val.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
		}

		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.Boolean> field)
        {
			System.Boolean val = field.Value;
			// Booleans print as the digits "1" and "0", not as True or False.
			return val ? ONE : ZERO;
		}

		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.Int64> field)
        {
			System.Int64 val = field.Value;
			return val.ToString();
		}

		public virtual System.Object Visit(SelsaRen.Backup.ComparableFieldImplementation<System.String> field)
        {
			return field.Value;
		}

		/// <summary>
		/// Catch-all for any IField with no more specific overload. No culture is passed here, so
		/// the output follows the current culture.
		/// </summary>
		public virtual System.Object Visit(SelsaRen.Engine.IField field)
        {
			return field.GetValue().ToString();
		}

		/// <summary>
		/// Uses the scale as an index into the table. Scales 0 through 7 each pick their own entry.
		/// An out-of-range scale, for example 9 or -1, logs an error and falls back to entry 0,
		/// which drops all fractional seconds.
		/// </summary>
		protected static String GetDateTimeFormatByScale(
			String[] formatsByScale,
			Int32 scale
			)
		{
			if (0 <= scale && scale < formatsByScale.Length)
			{
				return formatsByScale[scale];
			}
			Engine.Log.Error("Unknown scale for date and time type: {0}", scale);
			return formatsByScale[0];
		}

		/// <summary>
		/// Wrapper that fixes the table to the DateTime formats, for use by derived classes.
		/// </summary>
		protected static String GetDateTimeIsoFormat(Int32 scale)
		{
			return GetDateTimeFormatByScale(DATE_TIME_ISO_FORMAT_BY_SCALE, scale);
		}

		/// <summary>
		/// Wrapper that fixes the table to the DateTimeOffset formats.
		/// </summary>
		protected static String GetDateTimeOffsetIsoFormat(Int32 scale)
		{
			return GetDateTimeFormatByScale(DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE, scale);
		}

		#region Value to string conversion constants

		protected static String
			ZERO = "0",
			ONE = "1";

		/// <summary>
		/// Entry i has exactly i 'f' digits, so an array index equals a column scale. Both tables
		/// must keep this order and length for GetDateTimeFormatByScale to work.
		/// </summary>
		protected static String[]
			DATE_TIME_ISO_FORMAT_BY_SCALE = new String[]
			{
				"yyyy-MM-dd HH:mm:ss",
				"yyyy-MM-dd HH:mm:ss.f",
				"yyyy-MM-dd HH:mm:ss.ff",
				"yyyy-MM-dd HH:mm:ss.fff",
				"yyyy-MM-dd HH:mm:ss.ffff",
				"yyyy-MM-dd HH:mm:ss.fffff",
				"yyyy-MM-dd HH:mm:ss.ffffff",
				"yyyy-MM-dd HH:mm:ss.fffffff"
			},
			DATE_TIME_OFFSET_ISO_FORMAT_BY_SCALE = new String[]
			{
				"yyyy-MM-dd HH:mm:ss zzz",
				"yyyy-MM-dd HH:mm:ss.f zzz",
				"yyyy-MM-dd HH:mm:ss.ff zzz",
				"yyyy-MM-dd HH:mm:ss.fff zzz",
				"yyyy-MM-dd HH:mm:ss.ffff zzz",
				"yyyy-MM-dd HH:mm:ss.fffff zzz",
				"yyyy-MM-dd HH:mm:ss.ffffff zzz",
				"yyyy-MM-dd HH:mm:ss.fffffff zzz"
			};

		/// <summary>
		/// "g" formats limit significant digits, while "f4" fixes the decimal places at four.
		/// </summary>
		protected static String
			SINGLE_FORMAT = "g7",
			DOUBLE_FORMAT = "g15",
			MONEY_FORMAT = "f4",
			NULL_STRING = "NULL";

		#endregion
	}

	#endregion
}
