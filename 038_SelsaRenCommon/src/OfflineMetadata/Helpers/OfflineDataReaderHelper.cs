/*
 * Turns tables from an offline data source into in-memory OfflineDataTable instances and unwraps
 * single field values into plain CLR objects. LoadTable finds a table by its exact full name.
 * ConvertTable then maps each column's database type to a ColumnType through ConvertColumns and
 * GetColumnType, and copies every row field by field. For each field, GetValue replaces nulls with
 * DBNull.Value, reads blobs through their binary stream and unpacks System.Data.SqlTypes wrappers.
 * The ReadSqlBytes overloads return a byte array or a decoded string from SqlBytes, whether its
 * content sits in a buffer or a stream.
 */
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.OfflineMetadata.Helpers
{
    public static class OfflineDataReaderHelper
    {
        /// <summary>
        /// Builds the column list first and then fills rows by position: the i-th field of each row
        /// goes into the i-th column. The reader must therefore yield fields in the same order as
        /// table.Columns. An unsupported column type throws from GetColumnType before the reader is
        /// opened.
        /// </summary>
        public static OfflineDataTable ConvertTable(IOfflineDataSource dataSource, ITable table)
        {
            OfflineDataTable result = new OfflineDataTable();
            result.Columns.AddRange(ConvertColumns(table.Columns));

            // The using block disposes the reader even when a value conversion throws partway
            // through; in that case the partly built table is not returned.
            using (ITableDataReader reader = dataSource.GetTableReader(table))
            {
                while (reader.Read ())
                {
                    IRow row = reader.CurrentRow;

                    SimpleDataRow dataRow = result.NewRow();

                    int column = 0;
                    foreach (IField field in row)
                    {
                        // The field value is stored after the DBNull, blob and SqlTypes
                        // unwrapping that GetValue(IField) does.
                        dataRow[column] = GetValue(field);
                        column++;
                    }

                    result.Rows.Add(dataRow);
                }
            }

            return result;
        }

        /// <summary>
        /// Several SQL types collapse into one column type. For example, Char, NChar, VarChar,
        /// NVarChar and SysName all become StringColumn, and Binary, VarBinary and Image all become
        /// BytesColumn. Any value not listed throws ArgumentException, which aborts the whole table
        /// conversion.
        /// </summary>
        public static ColumnType GetColumnType(DatabaseFieldType columnType)
        {
            ColumnType type;
            switch (columnType)
            {
                case DatabaseFieldType.Int:
                    type = ColumnType.IntColumn;
                    break;
                case DatabaseFieldType.BigInt:
                    type = ColumnType.LongColumn;
                    break;
                case DatabaseFieldType.SmallInt:
                    type = ColumnType.ShortColumn;
                    break;
                case DatabaseFieldType.TinyInt:
                    type = ColumnType.ByteColumn;
                    break;

                case DatabaseFieldType.Binary:
                case DatabaseFieldType.VarBinary:
                case DatabaseFieldType.Image:
                    type = ColumnType.BytesColumn;
                    break;

                case DatabaseFieldType.UniqueIdentifier:
                    type = ColumnType.GuidColumn;
                    break;

                case DatabaseFieldType.Char:
                case DatabaseFieldType.NChar:
                case DatabaseFieldType.VarChar:
                case DatabaseFieldType.NVarChar:
                case DatabaseFieldType.SysName:
                    type = ColumnType.StringColumn;
                    break;

                case DatabaseFieldType.SqlVariant:
                    type = ColumnType.VariantColumn;
                    break;

                case DatabaseFieldType.DateTime:
                    type = ColumnType.DateTimeColumn;
                    break;
                case DatabaseFieldType.Bit:
                    type = ColumnType.BoolColumn;
                    break;
                case DatabaseFieldType.Decimal:
                    type = ColumnType.DecimalColumn;
                    break;
                case DatabaseFieldType.Float:
                    type = ColumnType.DoubleColumn;
                    break;
                default:
                    throw new ArgumentException(string.Format("Couldn't load data from column type [{0}]", columnType));
            }
            return type;
        }

        /// <summary>
        /// Returns DBNull.Value for a null reference or a null field, and a byte array for a blob
        /// field read through its binary stream. Any other field's value goes through
        /// GetValue(object) to unwrap SqlTypes.
        /// </summary>
        public static object GetValue(IField field)
        {
            if (field == null || field.IsNull)
                return DBNull.Value;
            
            if (field.IsBlob)
            {
                return ReadBytes(field.GetBinaryStream());
            }
            return GetValue(field.GetValue());
        }
        /// <summary>
        /// A missing or null field yields defaultValue here. A non-null field whose inner value is
        /// a null SqlType still comes back as DBNull.Value, not defaultValue.
        /// </summary>
        public static object GetValue(IField field, object defaultValue)
        {
            if (field == null || field.IsNull)
                return defaultValue;

            if (field.IsBlob)
            {
                return ReadBytes(field.GetBinaryStream());
            }
            return GetValue(field.GetValue());
        }
        /// <summary>
        /// Null, DBNull and any INullable that reports IsNull all become DBNull.Value. Each listed
        /// SqlTypes value is replaced by its Value, so a SqlInt32 holding 5 becomes a boxed int 5.
        /// Anything else is returned unchanged.
        /// </summary>
        public static object GetValue(object value)
        {
            if (value == null || value is DBNull)
            {
                return DBNull.Value;
            }

            // This check must come before the type tests below, because reading Value on a null
            // SqlTypes struct throws SqlNullValueException.
            INullable nullable = (value as INullable);
            if (nullable != null && nullable.IsNull)
            {
                return DBNull.Value;
            }

            if (value is SqlInt32)
            {
                return ((SqlInt32)value).Value;
            }

            if (value is SqlString)
            {
                return ((SqlString)value).Value;
            }

            if (value is SqlDateTime)
            {
                return ((SqlDateTime)value).Value;
            }

            if (value is SqlByte)
            {
                return ((SqlByte)value).Value;
            }

            if (value is SqlBoolean)
            {
                return ((SqlBoolean)value).Value;
            }

            if (value is SqlInt16)
            {
                return ((SqlInt16)value).Value;
            }

            if (value is SqlInt64)
            {
                return ((SqlInt64)value).Value;
            }

            if (value is SqlDecimal)
            {
                return ((SqlDecimal)value).Value;
            }

            if (value is SqlDouble)
            {
                return ((SqlDouble)value).Value;
            }

            if (value is SqlBytes)
            {
                return ((SqlBytes)value).Value;
            }

            // SqlXml.Value yields the XML as a string, so an xml field ends up as text.
            if (value is SqlXml)
            {
                return ((SqlXml)value).Value;
            }

            if (value is SqlBinary)
            {
                return ((SqlBinary)value).Value;
            }

            if (value is SqlGuid)
            {
                return ((SqlGuid)value).Value;
            }

            // SqlMoney unwraps to decimal and SqlSingle to float; neither has a case in
            // GetColumnType.
            if (value is SqlMoney)
            {
                return ((SqlMoney)value).Value;
            }

            if (value is SqlSingle)
            {
                return ((SqlSingle)value).Value;
            }

            return value;
        }
        /// <summary>
        /// Returns null rather than throwing when no table has that exact full name, so callers
        /// must check for null.
        /// </summary>
        public static OfflineDataTable LoadTable(IOfflineDataSource dataSource, string tableName)
        {
            ITable backupTable = GetTable(dataSource, tableName);
            if (backupTable == null)
            {
                return null;
            }

            OfflineDataTable table = ConvertTable(dataSource, backupTable);

            return table;
        }

        /// <summary>
        /// A non-blob field's value is cast to SqlBytes, so a field holding any other type throws
        /// InvalidCastException.
        /// </summary>
        public static byte[] ReadSqlBytes(IField field)
        {
            if (field.IsBlob)
            {
                return ReadBytes(field.GetBinaryStream());
            }
            return ReadSqlBytes((SqlBytes)field.GetValue());
        }
        /// <summary>
        /// Blob content is wrapped in a new SqlBytes so that both paths share the decoding in
        /// ReadSqlBytes(SqlBytes, Encoding).
        /// </summary>
        public static string ReadSqlBytes(IField field, Encoding encoding)
        {
            return ReadSqlBytes(field.IsBlob ? new SqlBytes(ReadBytes(field.GetBinaryStream())) : (SqlBytes)field.GetValue(), encoding);
        }
        /// <summary>
        /// Null, SQL-null or zero-length input yields string.Empty. Buffer-backed content is
        /// decoded in one call. Stream-backed content is rewound to position 0 and read to the end,
        /// so the stream must be seekable. Any other storage state throws ArgumentException.
        /// </summary>
        public static string ReadSqlBytes(SqlBytes value, Encoding encoding)
        {
            if (value != null && !value.IsNull && value.Length > 0L)
            {
                SqlBytes memory = value;
                switch (memory.Storage)
                {
                    case System.Data.SqlTypes.StorageState.Buffer:
                        return encoding.GetString(memory.Buffer);
                    case System.Data.SqlTypes.StorageState.Stream:
                        {
                            Stream stream = memory.Stream;
                            stream.Seek(0, SeekOrigin.Begin);
                            return new StreamReader(stream, encoding).ReadToEnd();
                        }
                }
                throw new ArgumentException(string.Format("Couldn't load data from BinaryString with Storage={0}", value.Storage));
            }
            return string.Empty;
        }
        /// <summary>
        /// Null, SQL-null or empty input yields null here, unlike the string overload, which yields
        /// string.Empty. Buffer content is copied into a new array, so the caller can change the
        /// result without touching the SqlBytes buffer. Stream content is read from the start by
        /// ReadBytes.
        /// </summary>
        public static byte[] ReadSqlBytes(SqlBytes value)
        {
            if (value != null && !value.IsNull && value.Length > 0L)
            {
                switch (value.Storage)
                {
                    case System.Data.SqlTypes.StorageState.Buffer:
                            var bytes = new byte[value.Buffer.Length];
                            value.Buffer.CopyTo(bytes, 0);
                        return bytes;
                    case System.Data.SqlTypes.StorageState.Stream:
                        return ReadBytes(value.Stream);
                }
                throw new ArgumentException(string.Format("Couldn't load data from BinaryString with Storage={0}", value.Storage));
            }
            return null;
        }

        /// <summary>
        /// Produces one SimpleDataColumn per source column, in the same order, keeping the name and
        /// the mapped type. The first unsupported type throws, and no columns are returned.
        /// </summary>
        internal static IEnumerable<SimpleDataColumn> ConvertColumns(IEnumerable<IColumn> backupColumns)
        {
            IList<SimpleDataColumn> technicalDatabaseColumns = new List<SimpleDataColumn>();
            foreach (var column in backupColumns)
            {
                ColumnType type = GetColumnType(column.Type);
                technicalDatabaseColumns.Add(new SimpleDataColumn(column.Name, type));
            }
            return technicalDatabaseColumns;
        }
        /// <summary>
        /// Scans linearly with string.Equals, which is ordinal and case-sensitive, so "dbo.T" does
        /// not match "DBO.T". The first match wins.
        /// </summary>
        internal static ITable GetTable(IOfflineDataSource dataSource, string tableName)
        {
            foreach (ITable table in dataSource.TablesCollection)
            {
                if (table.FullName.Equals(tableName))
                {
                    return table;
                }
            }
            return null;
        }
        /// <summary>
        /// Unwraps the value, detects the column type of the result, then converts from that
        /// detected type to the requested type through TypeHelper.
        /// </summary>
        internal static object GetValue(object value, ColumnType type)
        {
            object newValue = GetValue(value);
            ColumnType valueType = TypeHelper.GetColumnTypeByValue(newValue);

            return TypeHelper.ConvertValue(newValue, valueType, type);
        }

        /// <summary>
        /// Read is called in a loop because one call may return fewer bytes than requested. If the
        /// stream ends early, the remaining elements stay zero and the array keeps its full length.
        /// </summary>
        private static byte[] ReadBytes(Stream stream)
        {
            // Reads up to stream.Length bytes, starting from the stream's beginning;
            // the stream must be seekable and report its length.
            byte[] bytes = new byte[stream.Length];
            stream.Seek(0, SeekOrigin.Begin);
            int offset = 0;
            while (offset < bytes.Length)
            {
                int read = stream.Read(bytes, offset, bytes.Length - offset);
                if (read <= 0)
                    break;
                offset += read;
            }
            return bytes;
        }
    }
}
