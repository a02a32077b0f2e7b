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
	}
}
