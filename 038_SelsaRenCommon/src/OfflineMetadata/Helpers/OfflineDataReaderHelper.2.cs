/*
 * Loads tables from an offline data source into in-memory OfflineDataTable objects. A table is
 * found by exact full name, each column's database type is mapped to a ColumnType, and rows are
 * then read through the source's table reader. Each field is unwrapped from its
 * System.Data.SqlTypes wrapper into a plain CLR value, with nulls becoming DBNull and blobs read
 * whole from their streams. Further helpers read binary fields as byte arrays or decoded strings,
 * and convert an unwrapped value to a target ColumnType through TypeHelper.
 */
using SelsaRen.Common.Scripting.Types;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Text;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Engine;

namespace SelsaRen.Common.OfflineMetadata.Helpers
{
    public static class OfflineDataReaderHelper
    {
        /// <summary>
        /// Returns null when no table in the source has exactly this full name.
        /// </summary>
        public static OfflineDataTable LoadTable(IOfflineDataSource dataSource, string tableName)
        {
            ITable table = GetTable(dataSource, tableName);
            if (table == null)
            {
                return null;
            }
            return ConvertTable(dataSource, table);
        }

        public static OfflineDataTable ConvertTable(IOfflineDataSource dataSource, ITable table)
        {
            OfflineDataTable offlineTable = new OfflineDataTable();
            // Columns are built from the table's own column list, so an unmapped column type
            // throws before any row is read.
            offlineTable.Columns.AddRange(ConvertColumns(table.Columns));
            // The using block disposes the reader even when a row fails to convert.
            using (ITableDataReader reader = dataSource.GetTableReader(table))
            {
                while (reader.Read())
                {
                    IRow row = reader.CurrentRow;
                    SimpleDataRow newRow = offlineTable.NewRow();
                    int idx = 0;
                    // Fields are stored by position as the row enumerates them, so this relies on
                    // the row yielding fields in the same order as table.Columns.
                    foreach (IField field in row)
                    {
                        // Values are unwrapped from their SQL types, with nulls as DBNull and
                        // blobs read from their streams.
                        newRow[idx] = GetValue(field);
                        idx++;
                    }
                    offlineTable.Rows.Add(newRow);
                }
            }
            return offlineTable;
        }

        /// <summary>
        /// Several database types collapse onto one ColumnType: the five character types become
        /// String, Binary, VarBinary and Image all become Binary, and Float becomes Double.
        /// </summary>
        public static ColumnType GetColumnType(DatabaseFieldType columnType)
        {
            ColumnType type;
            switch (columnType)
            {
                case DatabaseFieldType.Int:
                    type = ColumnType.Int32;
                    break;
                case DatabaseFieldType.BigInt:
                    type = ColumnType.Int64;
                    break;
                case DatabaseFieldType.SmallInt:
                    type = ColumnType.Int16;
                    break;
                case DatabaseFieldType.Bit:
                    type = ColumnType.Bool;
                    break;
                case DatabaseFieldType.VarChar:
                case DatabaseFieldType.Char:
                case DatabaseFieldType.NVarChar:
                case DatabaseFieldType.NChar:
                case DatabaseFieldType.SysName:
                    type = ColumnType.String;
                    break;
                case DatabaseFieldType.SqlVariant:
                    type = ColumnType.Object;
                    break;
                case DatabaseFieldType.VarBinary:
                case DatabaseFieldType.Binary:
                    type = ColumnType.Binary;
                    break;
                case DatabaseFieldType.Decimal:
                    type = ColumnType.Decimal;
                    break;
                case DatabaseFieldType.Float:
                    type = ColumnType.Double;
                    break;
                case DatabaseFieldType.DateTime:
                    type = ColumnType.DateTime;
                    break;
                case DatabaseFieldType.UniqueIdentifier:
                    type = ColumnType.Guid;
                    break;
                case DatabaseFieldType.TinyInt:
                    type = ColumnType.Byte;
                    break;
                case DatabaseFieldType.Image:
                    type = ColumnType.Binary;
                    break;
                default:
                    // Any type not listed throws ArgumentException, with the enum name passed as
                    // the parameter-name argument.
                    throw new ArgumentException(Properties.Resources.CouldntLoadDataFromCoulmnType, columnType.ToString());
            }
            return type;
        }

        /// <summary>
        /// A missing field and a null field give the same DBNull. A blob is read whole from the
        /// start of its binary stream, and other values are unwrapped by the object overload.
        /// </summary>
        public static object GetValue(IField field)
        {
            if (field == null || field.IsNull)
            {
                return DBNull.Value;
            }
            if (field.IsBlob)
            {
                return ReadBytes(field.GetBinaryStream());
            }
            return GetValue(field.GetValue());
        }

        /// <summary>
        /// Get value from field or  return default value if field is null.
        /// </summary>
        /// <param name="field"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static object GetValue(IField field, object defaultValue)
        {
            if (field == null || field.IsNull)
            {
                return defaultValue;
            }
            if (field.IsBlob)
            {
                return ReadBytes(field.GetBinaryStream());
            }
            return GetValue(field.GetValue());
        }

        /// <summary>
        /// Gets the sql value if the value is null it returns DbNull.
        /// </summary>
        /// <param name="value">The value.</param>
        public static object GetValue(object value)
        {
            //return DBNull.Value if value is null or storrage state is Null
            if (value == null || value is DBNull)
            {
                return DBNull.Value;
            }
            // Every System.Data.SqlTypes struct implements INullable, and reading .Value on a null
            // one throws SqlNullValueException. Catching nulls here is what lets the switch below
            // read .Value without a check.
            INullable nullable = value as INullable;
            if (nullable != null && nullable.IsNull)
            {
                return DBNull.Value;
            }
            switch (value)
            {
                case SqlInt32 num:
                    return num.Value;
                case SqlString _:
                    return ((SqlString)value).Value;
                case SqlDateTime _:
                    return ((SqlDateTime)value).Value;
                case SqlByte _:
                    return ((SqlByte)value).Value;
                case SqlBoolean _:
                    return ((SqlBoolean)value).Value;
                case SqlInt16 _:
                    return ((SqlInt16)value).Value;
                case SqlInt64 _:
                    return ((SqlInt64)value).Value;
                case SqlDecimal _:
                    return ((SqlDecimal)value).Value;
                case SqlDouble _:
                    return ((SqlDouble)value).Value;
                case SqlBytes _:
                    return ((SqlBytes)value).Value;
                case SqlXml _:
                    // SqlXml unwraps to its XML text as a string, not to an XML object.
                    return ((SqlXml)value).Value;
                case SqlBinary _:
                    return ((SqlBinary)value).Value;
                case SqlGuid _:
                    return ((SqlGuid)value).Value;
                case SqlMoney _:
                    return ((SqlMoney)value).Value;
                case SqlSingle _:
                    return ((SqlSingle)value).Value;
                default:
                    // Values that are not Sql wrappers are returned as they are.
                    return value;
            }
        }

        /// <summary>
        /// Read sql bytes from <see cref="IField"/>
        /// </summary>
        public static byte[] ReadSqlBytes(IField field)
        {
            // A non-blob value is cast straight to SqlBytes, so a field holding any other type
            // throws InvalidCastException. A null or empty SqlBytes gives null here, while an
            // empty blob gives an empty array.
            if (field.IsBlob)
            {
                return ReadBytes(field.GetBinaryStream());
            }
            return ReadSqlBytes((SqlBytes)field.GetValue());
        }

        /// <summary>
        /// Read sql bytes from <see cref="IField"/>
        /// </summary>
        public static string ReadSqlBytes(IField field, Encoding encoding)
        {
            // A blob is wrapped in SqlBytes so both cases share the decoding overload below.
            return ReadSqlBytes(field.IsBlob ? new SqlBytes(ReadBytes(field.GetBinaryStream())) : (SqlBytes)field.GetValue(), encoding);
        }

        /// <summary>
        /// Read sql bytes from <see cref="SqlBytes"/> and convert to string with encoding
        /// </summary>
        public static string ReadSqlBytes(SqlBytes value, Encoding encoding)
        {
            // A null, SQL-null or zero-length value decodes to an empty string rather than null.
            if (value != null && !value.IsNull && value.Length > 0L)
            {
                switch (value.Storage)
                {
                    case StorageState.Buffer:
                        return encoding.GetString(value.Buffer);

                    case StorageState.Stream:
                        Stream stream = value.Stream;
                        // The stream is rewound so the whole content is decoded even if it was
                        // read before.
                        stream.Seek(0L, SeekOrigin.Begin);
                        return new StreamReader(stream, encoding).ReadToEnd();
                }

                // Storage states other than Buffer and Stream, such as an unmanaged buffer, throw,
                // with the state named in the message.
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, Properties.Resources.CouldntLoadDataFromBinaryStream, value.Storage));
            }
            return string.Empty;
        }

        public static byte[] ReadSqlBytes(SqlBytes value)
        {
            if (value != null && !value.IsNull && value.Length > 0L)
            {
                switch (value.Storage)
                {
                    case StorageState.Buffer:
                        // The buffer is copied so the caller cannot change the data held by the
                        // SqlBytes.
                        byte[] bytes = new byte[value.Buffer.Length];
                        value.Buffer.CopyTo(bytes, 0);
                        return bytes;

                    case StorageState.Stream:
                        return ReadBytes(value.Stream);
                }

                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, Properties.Resources.CouldntLoadDataFromBinaryStream, value.Storage));
            }
            // Null, SQL-null and zero-length input all give null, not an empty array.
            return null;
        }

        internal static ITable GetTable(IOfflineDataSource dataSource, string tableName)
        {
            ITable table = null;
            // This is a linear scan that returns the first match. string.Equals here is ordinal
            // and case-sensitive, so names must match exactly, brackets included.
            foreach (ITable t in dataSource.TablesCollection)
            {
                if (t.FullName.Equals(tableName))
                {
                    table = t;
                    break;
                }
            }
            return table;
        }

        #region Convert

        internal static IEnumerable<SimpleDataColumn> ConvertColumns(IEnumerable<IColumn> backupColumns)
        {
            IList<SimpleDataColumn> result = new List<SimpleDataColumn>();
            // The list is built eagerly in source column order, which ConvertTable's positional
            // field assignment depends on.
            foreach (IColumn c in backupColumns)
            {
                ColumnType type = GetColumnType(c.Type);
                result.Add(new SimpleDataColumn(c.Name, type));
            }
            return result;
        }
        #endregion

        internal static object GetValue(object value, ColumnType type)
        {
            // The value is first unwrapped from any Sql wrapper so TypeHelper can detect its
            // actual type. It is then converted from that detected type to the requested one.
            object sqlValue = GetValue(value);
            ColumnType currentType = TypeHelper.GetColumnTypeByValue(sqlValue);
            return TypeHelper.ConvertValue(sqlValue, currentType, type);
        }

        #region Private Methods

        /// <summary>
        /// Reads from the start of the stream whatever its position; Read is called until the
        /// buffer is full or the stream ends.
        /// </summary>
        private static byte[] ReadBytes(Stream stream)
        {
            // The array is sized from Length, so the stream must support Length and Seek. If the
            // stream ends early, the unread tail of the array stays zero.
            byte[] bytes = new byte[stream.Length];
            stream.Seek(0, SeekOrigin.Begin);
            int offset = 0;
            while (offset < bytes.Length)
            {
                int read = stream.Read(bytes, offset, bytes.Length - offset);
                if (read <= 0)
                {
                    break;
                }
                offset += read;
            }
            return bytes;
        }

        #endregion
    }
}
