using SelsaRen.DataDiff.Engine.Data;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using SelsaRen.DataDiff.Engine.Data.DataStores;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using SelsaRen.Common.Scripting;

namespace SelsaRen.DataDiff.Engine.SourceControls
{
    /// <summary>
    /// Presents rows from a sorted comparison cache as an IDataReader. Ordinal 0 is an extra column
    /// named by ArtificialGuid that always yields DBNull; cached values start at ordinal 1.
    /// </summary>
    internal class CacheFileReader : IDataReader
    {
        private struct FieldToColumnMap
        {
            public readonly int Ordinal;
            public readonly int ColumnId;
            public readonly SqlColumn Column;

            public FieldToColumnMap(int index, int columnId, SqlColumn c)
            {
                this.Ordinal = index;
                this.ColumnId = columnId;
                this.Column = c;
            }
        }

        private const string ArtificialGuid = "97062C6DC5054FACBAC14B52C4A48D46";
        string m_cacheName;
        CatalogDataObject m_co;
        DataSerializerSort m_dss;
        bool m_isSource;
        readonly SortedDictionary<int, FieldToColumnMap> m_indexMap = new SortedDictionary<int, FieldToColumnMap>();
        readonly Dictionary<string, FieldToColumnMap> m_map = new Dictionary<string, FieldToColumnMap>(StringComparer.Ordinal);
        Dictionary<int, BigValueStorage> m_storages;
        ITabledObject m_table;

        ArrayList m_values;

        /// <summary>
        /// Class ctor
        /// </summary>
        /// <param name="cacheName">Name of the cache storage</param>
        /// <param name="co">Catalog data object</param>
        /// <param name="table">Database table</param>
        /// <param name="keyColumns">Key columns</param>
        /// <param name="dataColumns">Data columns</param>
        public CacheFileReader(string cacheName, CatalogDataObject co, ITabledObject table, CatalogDataColumn[] keyColumns, CatalogDataColumn[] dataColumns)
        {
            m_table = table;
            m_co = co;
            m_cacheName = cacheName;
            // Reference equality decides which side of each column pair this reader serves;
            // Column1 and SourceColumn are used for the source, Column2 and DestinationColumn
            // otherwise.
            m_isSource = co.Source == table;
            FieldToColumnMap artificialField = new FieldToColumnMap(0, 0, null);
            m_map.Add(ArtificialGuid, artificialField);
            m_indexMap.Add(0, artificialField);
            m_storages = new Dictionary<int, BigValueStorage>();
            CatalogDataColumn[] compareColumns = m_co.GetCompareColumns(true);
            // Type codes are laid out as comparison key columns first, then compare columns,
            // matching ordinals 1..n and the order values arrive from the cache.
            var compareColumnTypes = new TypeCode[m_co.Key.ComparisonKeyColumns.Length + compareColumns.Length];
            int it = 0;
            foreach (CatalogDataColumn kc in m_co.Key.ComparisonKeyColumns)
            {
                TypeCode tc;
                // The serialization map's type wins; the native-type mapping is only a fallback
                // when it has no entry.
                if (!SerializationMap.GetDataType(m_isSource ? kc.Column1 : kc.Column2, out _, out tc))
                    tc = Type.GetTypeCode(GetMappedType(m_isSource ? kc.Column1 : kc.Column2));
                var mappedColumn = (m_isSource ? kc.SourceColumn : kc.DestinationColumn) as SqlColumn;
                // Ordinal is position plus one to leave 0 for the artificial column.
                var f = new FieldToColumnMap(it + 1, mappedColumn.ColumnId, mappedColumn);
                // Column names must be unique across key and compare columns, since Dictionary.Add
                // throws on a repeated name.
                m_map.Add(kc.Name, f);
                m_indexMap.Add(it + 1, f);
                compareColumnTypes[it++] = tc;
            }

            foreach (CatalogDataColumn dc in compareColumns)
            {
                TypeCode tc;
                if (!SerializationMap.GetDataType(m_isSource ? dc.Column1 : dc.Column2, out _, out tc))
                    tc = Type.GetTypeCode(GetMappedType(m_isSource ? dc.Column1 : dc.Column2));
                var mappedColumn = (m_isSource ? dc.SourceColumn : dc.DestinationColumn) as SqlColumn;
                var f = new FieldToColumnMap(it + 1, mappedColumn.ColumnId, mappedColumn);
                m_map.Add(dc.Name, f);
                m_indexMap.Add(it + 1, f);
                compareColumnTypes[it++] = tc;
            }

            m_dss = new DataSerializerSort(m_cacheName, m_co.Key.ComparisonKeyColumns, m_co.CurrentProject);
            m_dss.Init(compareColumnTypes);
            // Reading starts here so IsSortReaderEnd is meaningful before the first Read call.
            m_dss.BeginRead(); //to learn if there are data loaded
            // Includes the artificial column, so FieldCount is one more than the number of cached
            // values per row.
            FieldCount = m_map.Count;
        }

        /// <summary>
        /// Closes the CacheFileReader object.
        /// </summary>
        public void Close()
        {
            m_dss.Close();
            m_dss = null;
        }

        /// <summary>
        /// Gets a value indicating the depth of nesting for the current row.
        /// </summary>
        public int Depth => 0;

        /// <summary>
        /// Returns a DataTable that describes the column metadata of the IDataReader.
        /// </summary>
        public DataTable GetSchemaTable()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets a value indicating whether the data reader is closed.
        /// </summary>
        public bool IsClosed => m_dss == null;

        /// <summary>
        /// Advances the IDataReader to the next result, when reading the results of batch SQL statements.
        /// </summary>
        public bool NextResult() => false;

        /// <summary>
        /// Advances the IDataReader to the next record.
        /// </summary>
        public bool Read()
        {
            // A new list per row means values from a previous row are never visible after the end
            // is reached.
            m_values = new ArrayList();
            bool retVal = !m_dss.IsSortReaderEnd;
            if (retVal)
                m_dss.SortRead(ref m_values);
            return retVal;
        }

        /// <summary>
        /// Gets the number of rows changed, inserted, or deleted by execution of the Transact-SQL statement.
        /// </summary>
        public int RecordsAffected => 0;

        #region IDataRecord Members

        /// <summary>
        /// Gets the number of columns in the current row.
        /// </summary>
        public int FieldCount { get; }

        /// <summary>
        /// Gets the value of the specified column as a Boolean.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public bool GetBoolean(int i)=>(bool)GetValue(i);

        /// <summary>
        /// Gets the value of the specified column as a byte.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public byte GetByte(int i) => (byte)GetValue(i);

        /// <summary>
        /// Reads a stream of bytes from the specified column offset into the buffer an array starting at the given buffer offset.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        /// <param name="fieldOffset">The index within the field from which to start the read operation.</param>
        /// <param name="buffer">The buffer into which to read the stream of bytes.</param>
        /// <param name="bufferOffset">The index for <paramref>buffer</paramref> to start the read operation.</param>
        /// <param name="length">The number of bytes to read.</param>
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferOffset, int length)
        {
            object o = GetValue(i);
            if (o is BigBinaryData bigBinary)
                o = bigBinary.GetValue();
            if (o.GetType() == typeof(byte[]))
            {
                var ba = o as byte[];
                // The copy length is capped at what remains after fieldOffset, e.g. a 10-byte
                // value read from offset 4 with length 100 copies 6 bytes.
                int lengthCan = Math.Min(length, ba.Length - (int) fieldOffset);
                Array.Copy(ba, fieldOffset, buffer, bufferOffset, lengthCan);
                return lengthCan;
            }
            return 0;
        }

        /// <summary>
        /// Gets the value of the specified column as a single character.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public char GetChar(int i) => (char)GetValue(i);

        /// <summary>
        /// Reads a stream of characters from the specified column offset into the buffer as an array starting at the given buffer offset.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        /// <param name="fieldOffset">The index within the row from which to start the read operation.</param>
        /// <param name="buffer">The buffer into which to read the stream of bytes.</param>
        /// <param name="bufferOffset">The index for <paramref>buffer</paramref> to start the read operation.</param>
        /// <param name="length">The number of bytes to read.</param>
        public long GetChars(int i, long fieldOffset, char[] buffer, int bufferOffset, int length)
        {
            object o = GetValue(i);
            if (o is BigString big)
                o = big.GetValueWithoutQuotes();
            if (o is string str)
                o = str.ToCharArray();
            if (o.GetType() == typeof(char[]))
            {
                var ch = o as char[];
                int lengthCan = Math.Min(length, ch.Length - (int)fieldOffset);
                Array.Copy(ch, fieldOffset, buffer, bufferOffset, lengthCan);
                return lengthCan;
            }
            return 0;
        }

        /// <summary>
        /// Returns an IDataReader for the specified column ordinal.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public IDataReader GetData(int i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the data type information for the specified field.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public string GetDataTypeName(int i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the value of the specified column as a DateTime object.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public DateTime GetDateTime(int i) => (DateTime)GetValue(i);

        /// <summary>
        /// Gets the value of the specified column as a decimal.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public decimal GetDecimal(int i) => (decimal)GetValue(i);

        /// <summary>
        /// Gets the value of the specified column as a double-precision floating point number.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public double GetDouble(int i) => (double)GetValue(i);

        /// <summary>
        /// Gets the Type information corresponding to the type of Object that would be returned from GetValue.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public Type GetFieldType(int i)
        {
            if (i == 0)    // artificial column for JOIN
                return typeof(string);
            if (m_indexMap.TryGetValue(i, out FieldToColumnMap map))
                return GetMappedType(map.Column);
            return null;
        }

        /// <summary>
        /// Gets the value of the specified column as a single-precision floating point number.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public float GetFloat(int i) => (float)GetValue(i);

        /// <summary>
        /// Gets the value of the specified column as a globally-unique identifier (GUID).
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public Guid GetGuid(int i) => (Guid)GetValue(i);

        /// <summary>
        /// Gets the value of the specified column as a 16-bit signed integer.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public short GetInt16(int i) => (short)GetValue(i);

        /// <summary>
        /// Gets the value of the specified column as a 32-bit signed integer.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public int GetInt32(int i) => (int)GetValue(i);

        /// <summary>
        /// Gets the value of the specified column as a 64-bit signed integer.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public long GetInt64(int i) => (long)GetValue(i);

        /// <summary>
        /// Gets the name for the field to find.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public string GetName(int i) => i == 0 ? ArtificialGuid : m_indexMap[i].Column.Name;

        /// <summary>
        /// Return the index of the named field.
        /// </summary>
        /// <param name="name">The name of the field to find.</param>
        public int GetOrdinal(string name)
        {
            // Ordinal comparison, so names are matched case-sensitively.
            if (string.Equals(name, ArtificialGuid))
                return 0;
            int it = 1;
            foreach (FieldToColumnMap iter in m_indexMap.Values)
            {
                if (iter.Column != null)
                {
                    if (string.Compare(name, iter.Column.Name, StringComparison.Ordinal) == 0)
                        return it;
                    it++;
                }
            }

            return -1;
        }

        /// <summary>
        /// Gets the value of the specified column as a String.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public string GetString(int i)
        {
            try
            {
                return (string)GetValue(i);
            }
            catch
            {
            }
            // When the value is not a string it is returned as its ToString text.
            return GetValue(i).ToString();
        }

        /// <summary>
        /// Return the value of the specified field.
        /// </summary>
        /// <param name="i">The zero-based column ordinal.</param>
        public object GetValue(int i)
        {
            if (i == 0)
                return DBNull.Value;
            if (m_indexMap.TryGetValue(i, out FieldToColumnMap fm))
                return GetColumnValue(m_values[i - 1], fm.Column);
            return null;
        }

        /// <summary>
        /// Gets all the attribute fields in the collection for the current record.
        /// </summary>
        public int GetValues(object[] values)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets a value indicating whether the column contains non-existent or missing values.
        /// </summary>
        /// <param name="i">Index of the field to find.</param>
        public bool IsDBNull(int i)
        {
            object oDvc = GetValue(i);
            return (oDvc == null || oDvc == DBNull.Value);
        }

        /// <summary>
        /// Gets the column with the specified name.
        /// </summary>
        public object this[int i]
        {
            get
            {
                if (i == 0)
                    return DBNull.Value;
                // Unlike GetValue, this indexer returns null rather than throwing when no row has
                // been read or the ordinal is out of range.
                if (m_values != null && i > 0 && i <= m_values.Count)
                    return m_values[i - 1];
                return null;
            }
        }

        /// <summary>
        /// Gets the column with the specified name.
        /// </summary>
        public object this[string name]
        {
            get
            {
                if (string.Equals(name, ArtificialGuid))
                    return DBNull.Value;
                return m_map.TryGetValue(name, out FieldToColumnMap fm) ? GetColumnValue(m_values[fm.Ordinal - 1], fm.Column) : null;
            }
        }

        #endregion

        /// <summary>
        /// Dispose the reader
        /// </summary>
        public void Dispose() => m_dss?.Dispose();

        /// <summary>
        /// Gets value from data provider
        /// </summary>
        /// <param name="val">Value to be corrected</param>
        /// <param name="tableColumn">Table column description object</param>
        public object GetColumnValue(object val, SqlColumn tableColumn)
        {
            return val;
        }

        /// <summary>
        /// Returns sql string
        /// </summary>
        public SqlString GetSqlString(int i) => (SqlString) GetValue(i);

        internal static Type GetMappedType(ISqlTabledObjectColumn column)
        {
            switch (column.NativeTypeId)
            {
                case TypeIDs.bigint:
                    return typeof(long);
                case TypeIDs.binary:
                    return typeof(byte[]);
                case TypeIDs.bit:
                    return typeof(bool);
                case TypeIDs.CHAR:
                case TypeIDs.nchar:
                    return typeof(string);
                case TypeIDs.hierarchyid:
                    return typeof(byte[]);
                case TypeIDs.date:
                case TypeIDs.datetime2:
                case TypeIDs.datetime:
                case TypeIDs.smalldatetime:
                    return typeof(DateTime);
                case TypeIDs.datetimeoffset:
                    return typeof(DateTimeOffset);
                case TypeIDs.FLOAT:
                    return typeof(double);
                case TypeIDs.uniqueidentifier:
                    return typeof(Guid);
                case TypeIDs.image:
                    return typeof(byte[]);
                case TypeIDs.INT:
                    return typeof(int);
                case TypeIDs.real:
                    return typeof(float);
                case TypeIDs.smallint:
                    return typeof(short);
                case TypeIDs.tinyint:
                    return typeof(byte);
                case TypeIDs.DECIMAL:
                case TypeIDs.money:
                case TypeIDs.numeric:
                case TypeIDs.smallmoney:
                    return typeof(decimal);
                case TypeIDs.ntext:
                case TypeIDs.nvarchar:
                    return typeof(string);
                case TypeIDs.varbinary:
                    return typeof(byte[]);
                case TypeIDs.time:
                    return typeof(TimeSpan);
                default:
                    // Native types not listed here are reported as object.
                    return typeof(object);
            }
        }
    }
}
