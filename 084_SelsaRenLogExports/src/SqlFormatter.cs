using System;
using System.Globalization;
using System.Text;
using SelsaRen.Engine;
using SelsaRen.LogCore;

namespace SelsaRen.Log.Exports
{
    /// <summary>
    /// Writes field values as T-SQL literals: NULL, numbers in the invariant culture, bits as 0/1,
    /// dates as 'yyyyMMdd HH:mm:ss.fff', binary as 0x..., text quoted with its quotes doubled
    /// (N'...' for the N types).
    /// </summary>
    public sealed class SqlFormatter : WriterAdapter.Formatter
    {
        public override ulong ValueSizeOutputLimit => ulong.MaxValue;

        public override string FormatToRaw(Field value)
        {
            object data = value.GetValue();
            if (value.IsNull || data == null)
            {
                return ExportVisitorHelpers.NULL_STRING;
            }

            switch (data)
            {
                case bool bit:
                    return ExportVisitorHelpers.BoolToBit(bit);
                case byte[] bytes:
                    return GetRawBlobPrefix(value.Type, (int)value.Type) + ToHex(bytes);
                case DateTime date:
                    return string.Format(ExportVisitorHelpers.SQL_TEXT_OUTPUT_FORMAT_ASCII, ExportVisitorHelpers.DateToSqlString(date));
                case double number:
                    return ExportVisitorHelpers.DoubleToString(number);
                case float number:
                    return number.ToString(CultureInfo.InvariantCulture);
                case decimal number:
                    return number.ToString(CultureInfo.InvariantCulture);
                case byte _:
                case short _:
                case int _:
                case long _:
                    return Convert.ToString(data, CultureInfo.InvariantCulture);
            }

            string text = Convert.ToString(data, CultureInfo.InvariantCulture).Replace("'", "''");
            switch (value.Type)
            {
                case DatabaseFieldType.NChar:
                case DatabaseFieldType.NVarChar:
                case DatabaseFieldType.NText:
                case DatabaseFieldType.SysName:
                case DatabaseFieldType.Xml:
                    return "N'" + text + "'";
                default:
                    return "'" + text + "'";
            }
        }

        public override string GetRawBlobPrefix(DatabaseFieldType type, int xtype)
        {
            return ExportVisitorHelpers.BINARY_DATA_PREFIX;
        }

        private static string ToHex(byte[] bytes)
        {
            var result = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                result.Append(b.ToString("X2", CultureInfo.InvariantCulture));
            }
            return result.ToString();
        }
    }
}
