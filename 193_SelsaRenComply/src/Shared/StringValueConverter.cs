using System.Collections.Generic;
using System.Text;
using System;
using System.Globalization;

namespace SelsaRen.Comply.Shared
{
	/// <summary>
	/// Static class that converts specific .NET types into strings that are
	/// then added to routine query SQL statements.
	/// </summary>
	public static class StringValueConverter
	{
		/// <summary>
		/// Delegate that will process different types into specified representation.
		/// </summary>
		/// <param name="value">
		/// Input value for the converter.
		/// </param>
		/// <returns>
		/// Converted value into a string that will be added to routine query SQL statements.
		/// </returns>
		private delegate string GetValue(object value);

		/// <summary>
		/// Dicitonary containing all of our supported value converters.
		/// </summary>
		private static readonly Dictionary<string, GetValue> s_valueConverters = InitializeValueConverters();

		internal const string DEFAULT_VALUE = "DEFAULT";

		private const string NULL_VALUE = "NULL";

		/// <summary>
		/// Process a byte array. Composes byte values into a Hex string values separated without delimiters.
		/// </summary>
		/// <param name="byteValue">byte array</param>
		/// <returns></returns>
		public static string GetByteArrayValue(byte[] byteValue)
		{
			// A null array yields an empty string, not the NULL keyword.
			if (byteValue == null)
			{
				return string.Empty;
			}

			// Two lowercase hex digits per byte, so {0x0A, 0xFF} becomes "0aff".
			StringBuilder property = new StringBuilder(byteValue.Length * 2);

			foreach (byte b in byteValue)
			{
				property.AppendFormat("{0:x2}", b);
			}

			return property.ToString();
		}

		/// <summary>
		/// A Guid becomes its quoted 36-character hyphenated form; anything else, including null,
		/// gives an empty string.
		/// </summary>
		public static string GetGuidValue(object value)
		{
			if (!(value is Guid))
			{
				return string.Empty;
			}

			return string.Format(CultureInfo.InvariantCulture, "'{0}'", value);
		}

		/// <summary>
		/// Composes the SQL value string based on the object type and content
		/// </summary>
		/// <param name="value">object to be processed</param>
		/// <returns>SQL formated value for object</returns>
		public static string GetObjectStringValue(object value)
		{
			// Null maps to the unquoted NULL keyword before the type lookup, which needs a
			// non-null value.
			if (value == null)
			{
				return NULL_VALUE;
			}

			// The lookup uses the short type name, so a type with the same name in another
			// namespace reaches the same converter. That converter's type check then returns an
			// empty string.
			string typeName = value.GetType().Name;

			if (!s_valueConverters.ContainsKey(typeName))
			{
				// Unmapped types such as numbers and DateTime fall back to ToString(), unquoted
				// and formatted with the current culture.
				return value.ToString();
			}

			return s_valueConverters[typeName](value);
		}

		/// <summary>
		/// If input object is a bool (boolean), return its SQL bit value, otherwise return empty string.
		/// </summary>
		/// <param name="value">
		/// Value that we are attempting to convert.
		/// </param>
		/// <returns>
		/// If the value is a bool type, return '1' or '0', otherwise return an empty string.
		/// </returns>
		private static string GetBooleanValue(object value)
		{
			// Emits an unquoted 1 or 0 so the value fits a bit column.
			if (value is bool)
			{
				return ((bool)value) ? "1" : "0";
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Processes a DateTimeOffset type, adding it's value and even the timezone.
		/// </summary>
		/// <param name="value">
		/// Input value that we are looking to convert.
		/// </param>
		/// <returns>
		/// A string encapsulated in single quotes containing the value in the yyyy-MM-dd HH:mm:ss.fffffff K format.
		/// </returns>
		private static string GetDateTimeOffsetValue(object value)
		{
			if (!(value is DateTimeOffset))
			{
				return string.Empty;
			}

			// Seven fractional digits keep full tick precision, and K appends the offset, such as
			// +02:00. The invariant culture keeps the separators fixed.
			string datetime = ((DateTimeOffset)value).ToString("yyyy-MM-dd HH:mm:ss.fffffff K", CultureInfo.InvariantCulture);
			return string.Format(CultureInfo.InvariantCulture, "'{0}'", datetime);
		}

		/// <summary>
		/// Converts a byte array into a hexadecimal literal usable within SQL queries.
		/// </summary>
		/// <param name="value">
		/// Value that we are attempting to convert into a string to be used within SQL route call.
		/// </param>
		/// <returns>
		/// A string that should usable within SQL queries for byte arrays, otherwise empty string.
		/// </returns>
		private static string GetSqlByteArrayValue(object value)
		{
			byte[] bvalue = value as byte[];
			if (bvalue == null)
			{
				return string.Empty;
			}

			string propValue = GetByteArrayValue(bvalue);
			// The 0x prefix makes a binary literal, so {0x0A, 0xFF} gives 0x0aff.
			return string.Format(CultureInfo.InvariantCulture, "0x{0}", propValue);
		}

		/// <summary>
		/// Validates if the value is a string and then composes the unicode string based on the object value.
		/// </summary>
		/// <param name="value">object to be converted</param>
		/// <returns>formatted SQL unicode string for given object</returns>
		/// <remarks>
		/// This method is expected to work with known types. It is not an extension to System.Convert methods and it
		/// should not be treated in such manner.
		/// </remarks>
		private static string GetStringValue(object value)
		{
			string svalue = value as string;
			if (svalue == null)
			{
				return string.Empty;
			}

			// N marks a Unicode literal and each single quote is doubled, so it's becomes
			// N'it''s'.
			return string.Format(CultureInfo.InvariantCulture, "N'{0}'", svalue.Replace("'", "''"));
		}

		/// <summary>
		/// Binds all our supported types to our value converter functions in a dictionary.
		/// </summary>
		/// <returns>
		/// Dictionary containing all of our supported types and their value converter functions.
		/// </returns>
		private static Dictionary<string, GetValue> InitializeValueConverters()
		{
			// Keys must equal Type.Name exactly, and the ordinal comparer makes them
			// case-sensitive.
			return new Dictionary<string, GetValue>(StringComparer.Ordinal)
			{
				{ "Byte[]", GetSqlByteArrayValue },
				{ "String", GetStringValue },
				{ "DateTimeOffset", GetDateTimeOffsetValue },
				{ "Boolean", GetBooleanValue },
				{ "Guid", GetGuidValue }
			};
		}
	}
}
