/*
 * Presents a table's rows through a data-reader interface, with Read taking finished rows from one
 * bounded buffer while raw rows pass through another. A null from the converted buffer ends the
 * stream, and at that point any exception recorded by the read or convert worker is rethrown under
 * m_monitor. Column access goes through the current row, with ordinals mapped to column ids and
 * names mapped to ordinals. Several typed accessors throw NotSupportedException, and the schema
 * and nested-reader calls return null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Data.SqlTypes;

using SelsaRen.Common;

namespace SelsaRen.Engine
{
    public sealed partial class TableDataReader : ITableDataReader
    {
        private static int ROWS_QUEUE_SIZE = 5000;

        private DataSource m_dataSource;
        private Thread m_readThread;
        private Thread m_convertThread;
        private bool m_closed;
        private Row m_currentRow;
        private Dictionary<int, int> m_ordinalToColumnId;
        private Dictionary<string, int> m_nameToOrdinal;
        private Exception m_convertException;
        private object m_monitor;

        private ReaderImplementation m_pImpl;
        private ITable m_table;
        private Exception m_readException;

        /// <summary>
        /// Holds RawRow items, while m_convertedRows holds the Row items that Read dequeues and
        /// exposes as the current row.
        /// </summary>
        private readonly OneOnOneBoundedBuffer<RawRow> m_readRows;
        private readonly OneOnOneBoundedBuffer<Row> m_convertedRows;

        public IRow CurrentRow { get { return m_currentRow; } }

        public ITable Table { get { return m_table; } }

        /// <summary>
        /// Taken from the current row when there is one, and otherwise from the column ordinal map,
        /// since m_currentRow is null before the first Read and after the end.
        /// </summary>
        public int FieldCount { get { return m_currentRow != null ? m_currentRow.Count : m_ordinalToColumnId.Count; } }

        public object this[string columnName] { get { return GetField(columnName); } }

        public object this[int columnIndex] { get { return GetField(columnIndex); } }

        public string GetName(int columnOrdinal)
        {
            // The ordinal is first turned into a column id, because the table is indexed by id
            // rather than by position.
            return m_table[ConvertOrdinalToColumnId(columnOrdinal)].Name;
        }

        public string GetDataTypeName(int columnOrdinal)
        {
            throw new NotSupportedException();
        }

        public Type GetFieldType(int columnOrdinal)
        {
            throw new NotSupportedException();
        }

        public object GetValue(int columnOrdinal)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Copies fields in row order until the row or the array runs out, so a 5-field row with a
        /// 3-slot array returns 3. It needs a current row, meaning a Read that returned true.
        /// </summary>
        public int GetValues(object[] values)
        {
            int i = 0;
            foreach (Field field in m_currentRow.Fields)
            {
                if (i >= values.Length)
                    break;
                values[i++] = field.GetValue();
            }
            return i;
        }

        public int GetOrdinal(string columnName)
        {
            if (m_nameToOrdinal.ContainsKey(columnName))
                return m_nameToOrdinal[columnName];
            // Unknown names raise IndexOutOfRangeException, matching the convention data readers
            // use for a missing column.
            throw new IndexOutOfRangeException(string.Format("Column {0} doesn't exist.", columnName));
        }

        public long GetBytes(int columnOrdinal, long dataOffset, byte[] outputBuffer, int outputBufferOffset, int length)
        {
            // Works only on fields whose value is SqlBytes and passes offset and length straight
            // to SqlBytes.Read, which returns the count of bytes copied.
            return GetBytesValue(columnOrdinal).Read(dataOffset, outputBuffer, outputBufferOffset, length);
        }

        public char GetChar(int columnOrdinal)
        {
            throw new NotSupportedException();
        }

        public long GetChars(int columnOrdinal, long dataOffset, char[] outputBuffer, int outputBufferOffset, int length)
        {
            throw new NotSupportedException();
        }

        public IDataReader GetData(int columnOrdinal)
        {
            return null;
        }

        public bool IsDBNull(int columnOrdinal)
        {
            Field field = GetField(columnOrdinal);
            // A value that the row's indexer returns but that is not a Field is treated as null,
            // as is a real null field.
            return field == null || field.IsNull;
        }

        public int Depth { get { return 0; } }

        public bool IsClosed { get { return m_closed; } }

        /// <summary>
        /// The value -1 follows the data-reader convention for a reader that reports no affected
        /// rows.
        /// </summary>
        public int RecordsAffected { get { return -1; } }

        public void Close()
        {
            // Only the flag changes here, so IsClosed turns true while the buffers and worker
            // threads are left as they are.
            m_closed = true;
        }

        public DataTable GetSchemaTable()
        {
            return null;
        }

        public bool NextResult()
        {
            return false;
        }

        public bool Read()
        {
            // A null from the buffer is the end-of-data signal; any other value becomes the
            // current row.
            Row row = m_convertedRows.Dequeue();
            if (row != null)
            {
                m_currentRow = row;
                return true;
            }

            using (new Lock(m_monitor))
            {
                // The thread references are cleared under m_monitor before the stored errors are
                // checked.
                m_readThread = null;
                m_convertThread = null;

                Exception readException = m_readException;
                // A read error is thrown ahead of a convert error, so if both are recorded, only
                // the read error surfaces. In that case the reader is not marked closed.
                if (readException != null)
                    throw readException;

                Exception convertException = m_convertException;
                if (convertException != null)
                    throw convertException;

                // Only a clean end clears the current row and marks the reader closed, after which
                // FieldCount falls back to the ordinal map.
                m_currentRow = null;
                m_closed = true;
            }
            return false;
        }

        private Field GetField(string columnName)
        {
            return m_currentRow[columnName] as Field;
        }

        private Field GetField(int columnIndex)
        {
            int columnId = ConvertOrdinalToColumnId(columnIndex);
            // The row is indexed by column id, so the ordinal passed by the caller has to be
            // translated first.
            return m_currentRow[columnId] as Field;
        }

        private int ConvertOrdinalToColumnId(int columnOrdinal)
        {
            if (m_ordinalToColumnId.ContainsKey(columnOrdinal))
                return m_ordinalToColumnId[columnOrdinal];
            // Ordinals missing from the map, for example negative ones or ones past the last
            // column, raise IndexOutOfRangeException.
            throw new IndexOutOfRangeException(string.Format("Column {0} is out of range.", columnOrdinal));
        }

        /// <summary>
        /// Takes an object so it can serve as a parameterized thread start, and runs InternalRead
        /// on the reader passed in.
        /// </summary>
        private static void ReadThreadEntryPoint(object @object)
        {
            (@object as TableDataReader).InternalRead();
        }

        private static void ConvertThreadEntryPoint(object @object)
        {
            (@object as TableDataReader).InternalConvert();
        }

        private SqlBytes GetBytesValue(int columnOrdinal)
        {
            SqlBytes bytes = GetField(columnOrdinal).GetValue() as SqlBytes;
            // A field value that is not SqlBytes becomes an EngineException rather than a cast
            // failure.
            if (bytes == null)
                throw new EngineException("Internal error (27)");
            return bytes;
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose(bool bDisposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
