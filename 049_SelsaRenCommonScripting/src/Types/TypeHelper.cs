using System;
using System.Globalization;

namespace SelsaRen.Common.Scripting.Types
{
	/// <summary>
	/// Maps between the column types of the simple data tables and .NET types, and reads a stored
	/// value as a given .NET type.
	/// </summary>
	public static class TypeHelper
	{
		public static ColumnType GetColumnType(Type type)
		{
			if (type == null)
				return ColumnType.VariantColumn;
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Byte: return ColumnType.ByteColumn;
				case TypeCode.Int16: return ColumnType.ShortColumn;
				case TypeCode.Int32: return ColumnType.IntColumn;
				case TypeCode.Int64: return ColumnType.LongColumn;
				case TypeCode.Decimal: return ColumnType.DecimalColumn;
				case TypeCode.Single: return ColumnType.FloatColumn;
				case TypeCode.Double: return ColumnType.DoubleColumn;
				case TypeCode.String: return ColumnType.StringColumn;
				case TypeCode.Boolean: return ColumnType.BoolColumn;
				case TypeCode.DateTime: return ColumnType.DateTimeColumn;
				case TypeCode.Char: return ColumnType.CharColumn;
			}
			if (type == typeof(byte[]))
				return ColumnType.BytesColumn;
			if (type == typeof(Guid))
				return ColumnType.GuidColumn;
			return ColumnType.VariantColumn;
		}

		public static Type GetSystemType(ColumnType type)
		{
			switch (type)
			{
				case ColumnType.ByteColumn: return typeof(byte);
				case ColumnType.ShortColumn: return typeof(short);
				case ColumnType.IntColumn: return typeof(int);
				case ColumnType.LongColumn: return typeof(long);
				case ColumnType.DecimalColumn: return typeof(decimal);
				case ColumnType.FloatColumn: return typeof(float);
				case ColumnType.DoubleColumn: return typeof(double);
				case ColumnType.StringColumn: return typeof(string);
				case ColumnType.BoolColumn: return typeof(bool);
				case ColumnType.DateTimeColumn: return typeof(DateTime);
				case ColumnType.CharColumn: return typeof(char);
				case ColumnType.BytesColumn: return typeof(byte[]);
				case ColumnType.GuidColumn: return typeof(Guid);
				default: return typeof(object);
			}
		}

		private static T Convert<T>(object value)
		{
			if (value is T)
				return (T)value;
			return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}

		public static bool GetBoolValue(ColumnType type, object value) => Convert<bool>(value);
		public static byte GetByteValue(ColumnType type, object value) => Convert<byte>(value);
		public static char GetCharValue(ColumnType type, object value) => Convert<char>(value);
		public static short GetInt16Value(ColumnType type, object value) => Convert<short>(value);
		public static int GetIntValue(ColumnType type, object value) => Convert<int>(value);
		public static long GetInt64Value(ColumnType type, object value) => Convert<long>(value);
		public static DateTime GetDateTimeValue(ColumnType type, object value) => Convert<DateTime>(value);
		public static string GetStringValue(ColumnType type, object value) => Convert<string>(value);
		public static decimal GetDecimalValue(ColumnType type, object value) => Convert<decimal>(value);
		public static double GetDoubleValue(ColumnType type, object value) => Convert<double>(value);
		public static float GetFloatValue(ColumnType type, object value) => Convert<float>(value);

		public static byte[] GetBytesValue(ColumnType type, object value)
		{
			return value as byte[] ?? (value is Guid guid ? guid.ToByteArray() : System.Text.Encoding.Unicode.GetBytes(System.Convert.ToString(value, CultureInfo.InvariantCulture)));
		}

		public static Guid GetGuidValue(ColumnType type, object value)
		{
			if (value is Guid guid)
				return guid;
			if (value is byte[] bytes)
				return new Guid(bytes);
			return new Guid(System.Convert.ToString(value, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// A SQL type with its length, precision and scale, for example nvarchar(50) from a
		/// max_length of 100 bytes, varchar(max) from -1, decimal(18, 2).
		/// </summary>
		public static string BuildTypeStatement(IScriptFormatProvider formater, string typeName, int precision, int scale, int maxLength)
		{
			string type = typeName.ToLowerInvariant();
			switch (type)
			{
				case "varchar":
				case "nvarchar":
				case "varbinary":
				case "char":
				case "nchar":
				case "binary":
					if (maxLength < 0)
						return typeName + "(max)";
					int length = type == "nvarchar" || type == "nchar" ? maxLength / 2 : maxLength;
					return string.Format(CultureInfo.InvariantCulture, "{0}({1})", typeName, length);
				default:
					return formater.BuildTypeStatement(typeName, precision, scale);
			}
		}

		public static short GetShortValue(ColumnType type, object value) => Convert<short>(value);
		public static long GetLongValue(ColumnType type, object value) => Convert<long>(value);

		/// <summary>
		/// The column type of a stored value; null and DBNull give NULL.
		/// </summary>
		public static ColumnType GetColumnTypeByValue(object value)
		{
			if (value == null || value is DBNull)
				return ColumnType.NULL;
			return GetColumnType(value.GetType());
		}

		private static int GetNumericRank(ColumnType type)
		{
			switch (type)
			{
				case ColumnType.BoolColumn: return 1;
				case ColumnType.ByteColumn: return 2;
				case ColumnType.ShortColumn: return 3;
				case ColumnType.IntColumn: return 4;
				case ColumnType.LongColumn: return 5;
				case ColumnType.DecimalColumn: return 6;
				case ColumnType.FloatColumn: return 7;
				case ColumnType.DoubleColumn: return 8;
				default: return 0;
			}
		}

		/// <summary>
		/// The type both values are compared or computed in: the wider of two numeric types, string
		/// for two text types, otherwise variant.
		/// </summary>
		public static ColumnType GetCommonType(ColumnType type1, ColumnType type2)
		{
			if (type1 == type2 || type2 == ColumnType.NULL)
				return type1;
			if (type1 == ColumnType.NULL)
				return type2;
			int rank1 = GetNumericRank(type1), rank2 = GetNumericRank(type2);
			if (rank1 > 0 && rank2 > 0)
				return rank1 > rank2 ? type1 : type2;
			if ((type1 == ColumnType.StringColumn || type1 == ColumnType.CharColumn) && (type2 == ColumnType.StringColumn || type2 == ColumnType.CharColumn))
				return ColumnType.StringColumn;
			return ColumnType.VariantColumn;
		}

		public static bool AllowConvert(ColumnType sourceType, ColumnType destinationType)
		{
			if (sourceType == destinationType || sourceType == ColumnType.NULL || destinationType == ColumnType.VariantColumn || destinationType == ColumnType.StringColumn)
				return true;
			return GetNumericRank(sourceType) > 0 && GetNumericRank(destinationType) > 0;
		}

		/// <summary>
		/// The value as the destination type; null, DBNull and variant destinations pass unchanged.
		/// </summary>
		public static object ConvertValue(object value, ColumnType sourceType, ColumnType destinationType)
		{
			if (value == null || value is DBNull || sourceType == destinationType || destinationType == ColumnType.VariantColumn || destinationType == ColumnType.NULL)
				return value;
			switch (destinationType)
			{
				case ColumnType.BoolColumn: return GetBoolValue(sourceType, value);
				case ColumnType.ByteColumn: return GetByteValue(sourceType, value);
				case ColumnType.ShortColumn: return GetInt16Value(sourceType, value);
				case ColumnType.IntColumn: return GetIntValue(sourceType, value);
				case ColumnType.LongColumn: return GetInt64Value(sourceType, value);
				case ColumnType.DecimalColumn: return GetDecimalValue(sourceType, value);
				case ColumnType.FloatColumn: return GetFloatValue(sourceType, value);
				case ColumnType.DoubleColumn: return GetDoubleValue(sourceType, value);
				case ColumnType.StringColumn: return GetStringValue(sourceType, value);
				case ColumnType.CharColumn: return GetCharValue(sourceType, value);
				case ColumnType.DateTimeColumn: return GetDateTimeValue(sourceType, value);
				case ColumnType.BytesColumn: return GetBytesValue(sourceType, value);
				case ColumnType.GuidColumn: return GetGuidValue(sourceType, value);
				default: return value;
			}
		}

		public static int CompareByteArray(byte[] array1, byte[] array2)
		{
			if (array1 == null || array2 == null)
				return array1 == null ? (array2 == null ? 0 : -1) : 1;
			for (int i = 0; i < array1.Length && i < array2.Length; i++)
			{
				if (array1[i] != array2[i])
					return array1[i].CompareTo(array2[i]);
			}
			return array1.Length.CompareTo(array2.Length);
		}

		/// <summary>
		/// Compares two values in the given type; null and DBNull sort first.
		/// </summary>
		public static int CompareValues(ColumnType type, object value1, object value2)
		{
			return CompareValues(type, value1, value2, null);
		}

		private static int CompareValues(ColumnType type, object value1, object value2, StringComparer stringComparer)
		{
			bool isNull1 = value1 == null || value1 is DBNull, isNull2 = value2 == null || value2 is DBNull;
			if (isNull1 || isNull2)
				return isNull1 ? (isNull2 ? 0 : -1) : 1;
			if (type == ColumnType.VariantColumn || type == ColumnType.NULL)
				type = GetCommonType(GetColumnTypeByValue(value1), GetColumnTypeByValue(value2));
			if (type == ColumnType.VariantColumn)
				return string.CompareOrdinal(System.Convert.ToString(value1, CultureInfo.InvariantCulture), System.Convert.ToString(value2, CultureInfo.InvariantCulture));
			value1 = ConvertValue(value1, GetColumnTypeByValue(value1), type);
			value2 = ConvertValue(value2, GetColumnTypeByValue(value2), type);
			if (type == ColumnType.StringColumn)
				return (stringComparer ?? StringComparer.Ordinal).Compare((string)value1, (string)value2);
			if (type == ColumnType.BytesColumn)
				return CompareByteArray((byte[])value1, (byte[])value2);
			return ((IComparable)value1).CompareTo(value2);
		}

		public static bool EqualsValues(ColumnType commonType, ColumnType type1, object value1, ColumnType type2, object value2)
		{
			return CompareValues(commonType, ConvertValue(value1, type1, commonType), ConvertValue(value2, type2, commonType)) == 0;
		}

		public static System.Collections.IComparer GetComparer(ColumnType commonType, ColumnType type1, ColumnType type2)
		{
			return new TypedValueComparer(commonType, null);
		}

		public static System.Collections.IComparer GetStringComparer(ColumnType type1, ColumnType type2, StringComparer stringComparer)
		{
			return new TypedValueComparer(GetCommonType(type1, type2), stringComparer);
		}

		private sealed class TypedValueComparer : System.Collections.IComparer
		{
			private readonly ColumnType m_type;
			private readonly StringComparer m_stringComparer;

			internal TypedValueComparer(ColumnType type, StringComparer stringComparer)
			{
				m_type = type;
				m_stringComparer = stringComparer;
			}

			public int Compare(object x, object y)
			{
				return CompareValues(m_type, x, y, m_stringComparer);
			}
		}
	}
}
