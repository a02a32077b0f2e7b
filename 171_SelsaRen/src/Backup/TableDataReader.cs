using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.XPath;
using Microsoft.VisualC;

using SelsaRen.Common;
using SelsaRen.Engine;


namespace SelsaRen.Backup
{
	/// <summary>
	/// Implements the table data reader
	/// </summary>
    public sealed partial class TableDataReader :  ITableDataReader
    {
        private partial class RowConverter : IDisposable
        {
            /// <summary>
            /// This is the owning reader, whose counters record which thread converted each row.
            /// </summary>
            private TableDataReader m_reader;

            /// <summary>
            /// This stays null until a conversion succeeds. GetConvertedRow relies on that to tell
            /// whether the pool has finished.
            /// </summary>
            private Row m_convertedRow;

            /// <summary>
            /// Visibly separates the instances of this structure in memory to prevent FALSE sharing effect
            /// </summary>
            private readonly CpuCacheLineSeparator m_separator = new CpuCacheLineSeparator();
            /// <summary>
            /// Contains the reference to the native part of the row converter class 
            /// </summary>
            private readonly NativeRowConverter m_nativeRow;

            private ITable m_table;
            /// <summary>
            /// This is written by the pool thread and read by the client thread in GetConvertedRow.
            /// </summary>
            private Exception m_internalException;

            /// <summary>
            /// Gets the converted row
            /// </summary>
            /// <returns>
            /// The converted row
            /// </returns>
            public Row GetConvertedRow()
            {
                // A non-null row means the pool thread has already finished the conversion.
                if (m_convertedRow != null)
                {
                    m_reader.IncrementConvertedFromThreadPoolCounter();

                    return m_convertedRow;
                }

                // The field is read once into a local, so the check and the throw use the same
                // reference. A row whose pool conversion failed is not converted again on the
                // client thread.
                Exception exception = m_internalException;

                if (exception != null)
                    throw exception;

                // No pool result is available yet, so the row is converted on the calling thread.
                ConvertRow();

                m_reader.IncrementConvertedFromClientThreadCounter();

                return m_convertedRow;
            }

            /// <summary>
            /// Converts the row from a thread pool thread
            /// </summary>
            public void ConvertRowFromPool()
            {
                // The row is skipped when the client thread has already converted it.
                if (m_convertedRow == null)
                {
                    try
                    {
                        ConvertRow();
                    }
                    catch (Exception exception)
                    {
                        // The failure is stored rather than rethrown, because an unhandled
                        // exception on a thread pool thread ends the process. GetConvertedRow
                        // rethrows it on the client thread.
                        m_internalException = exception;
                    }
                }
            }

            /// <summary>
            /// Converts the row from pool.
            /// </summary>
            /// <param name="object">The object.</param>
            public static void ConvertRowFromPool(object @object)
            {
                (@object as TableDataReader.RowConverter).ConvertRowFromPool();
            }

            /// <summary>
            /// Disposes this instance.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                // The native row is released only on the disposing path.
                if (disposing)
                {
                    m_nativeRow.Dispose();
                }
            }

            /// <summary>
            /// Performs application-defined tasks associated with freeing, releasing,
            /// or resetting unmanaged resources.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        private static int ROWS_QUEUE_SIZE = 5000;

        private DataSource m_dataSource;

        private Thread m_readThread;
        private Thread m_convertThread;
        /// <summary>
        /// This is set by Close and when Read reaches the end of the data.
        /// </summary>
        private bool m_closed;

        /// <summary>
        /// This is null until Read returns true and again after the end. Field accessors
        /// dereference it and need a current row.
        /// </summary>
        private Row m_currentRow;

        private ITable m_table;

        /// <summary>
        /// This maps the data-reader ordinal to the column id that the row and table are indexed
        /// by.
        /// </summary>
        private SortedDictionary<int, int> m_ordinalToColumnId;
        /// <summary>
        /// This maps a column name to its data-reader ordinal for GetOrdinal.
        /// </summary>
        private SortedDictionary<string, int> m_nameToOrdinal;

        /// <summary>
        /// This is set by the read thread and rethrown by Read only once all buffered rows have
        /// been consumed.
        /// </summary>
        private Exception m_readException;

        /// <summary>
        /// Visibly separates the instances of this structure in memory to prevent FALSE sharing effect
        /// </summary>
        private readonly CpuCacheLineSeparator m_separator1 = new CpuCacheLineSeparator();

        /// <summary>
        /// Contains the reference to the native implementation of the table reader
        /// </summary>
        private readonly NativeTableReader m_pImpl;

        /// <summary>
        /// Visibly separates the instances of this structure in memory to prevent FALSE sharing effect
        /// </summary>
        private readonly CpuCacheLineSeparator m_separator2 = new CpuCacheLineSeparator();

        /// <summary>
        /// These counters are updated with Interlocked because pool threads and the client thread
        /// both increment them.
        /// </summary>
        private long m_convertedFromThreadPool;
        private long m_convertedFromClientThread;

        /// <summary>
        /// This is set by the convert thread and rethrown by Read after any read error.
        /// </summary>
        private Exception m_convertException;

        // Only this section of code is shared and requires synchronized access:
        private Object m_monitor;

        /// <summary>
        /// Visibly separates the instances of this structure in memory to prevent FALSE sharing effect
        /// </summary>
        private readonly CpuCacheLineSeparator m_separator3 = new CpuCacheLineSeparator();

        /// <summary>
        /// Visibly separates the instances of this structure in memory to prevent FALSE sharing effect
        /// </summary>
        private readonly CpuCacheLineSeparator m_separator4 = new CpuCacheLineSeparator();

        private void ReleaseNativeResources()
        {
        }

        private void ReleaseManagedResources()
        {
        }

        /// <summary>
        /// Gets the current row
        /// </summary>
        /// <value>
        /// The current row
        /// </value>
        public IRow CurrentRow
        {
            get { return m_currentRow; }
        }

        /// <summary>
        /// Returns the underlying table
        /// </summary>
        /// <value>
        /// The underlying table
        /// </value>
        public ITable Table
        {
            get { return m_table; }
        }

        /// <summary>
        /// Gets the number of columns in the current row.
        /// </summary>
        /// <value>
        /// The number of columns in the current row.
        /// </value>
        public int FieldCount
        {
            get
            {
                // The column ordinal map gives the count while no row is current, before the
                // first Read and after the end.
                return m_currentRow != null ? m_currentRow.Count : m_ordinalToColumnId.Count;
            }
        }

        /// <summary>
        /// Gets the Field object with the specified name.
        /// </summary>
        /// <value>
        /// The Field object with the specified name.
        /// </value>
        public object this[string name]
        {
            get
            {
                // A name lookup goes straight to the row and does not use m_nameToOrdinal.
                return m_currentRow[name] as Field;
            }
        }

        /// <summary>
        /// Gets the Field object at the underlying ordinal.
        /// </summary>
        /// <value>
        /// The Field object at the specified ordinal.
        /// </value>
        public object this[int ordinal]
        {
            get
            {
                // An unknown ordinal throws IndexOutOfRangeException from
                // ConvertOrdinalToColumnId.
                return m_currentRow[ConvertOrdinalToColumnId(ordinal)] as Field;
            }
        }

        /// <summary>
        /// Gets the name for the field to find.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns>The name for the field to find.</returns>
        public string GetName(int ordinal)
        {
            // This reads the table metadata only, so it works without a current row.
            return m_table[ConvertOrdinalToColumnId(ordinal)].Name;
        }

        /// <summary>
        /// Gets the data type information for the specified field.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns>The data type information for the specified field.</returns>
        public string GetDataTypeName(int ordinal)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the Type information corresponding to the type of System.Object
        /// that would be returned from GetValue.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns>The Type information corresponding to the type of System.Object that would be returned from GetValue.</returns>
        public Type GetFieldType(int ordinal)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Return the value of the specified field.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns>The Object which will contain the field value upon return.</returns>
        public object GetValue(int ordinal)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Populates an array of objects, with the column values of the current row.
        /// </summary>
        /// <param name="values">An array into which the values can be copied.</param>
        /// <returns>The number of instances of System.Object in the array.</returns>
        public int GetValues(object[] values)
        {
            int count = 0;
            Field f;

            // Values are filled in the row's field order, not through the ordinal map. For
            // example, ten fields and a four-slot array give 4.
            foreach (Field field in m_currentRow.Fields)
            {
                f = field as Field;

                // Extra fields are ignored once the array is full.
                if (count >= values.Length)
                    break;

                values[count] = f.GetValue();

                count++;
            }

            return count;
        }

        /// <summary>
        /// Gets the column ordinal given the name of the columnw.
        /// </summary>
        /// <param name="name">The name of the column.</param>
        /// <returns>The zero-based column ordinal.</returns>
        public int GetOrdinal(string name)
        {
            // An unknown name throws IndexOutOfRangeException, in line with the other IDataReader
            // lookups.
            if (m_nameToOrdinal.ContainsKey(name))
                return m_nameToOrdinal[name];

            throw new IndexOutOfRangeException(string.Format("Column {0} doesn't exist.", name));
        }

        /// <summary>
        /// Reads a stream of bytes from the specified column offset into the buffer.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <param name="dataIndex">The index within the data from which to start the read operation.</param>
        /// <param name="buffer">The buffer into which to read the stream of bytes.</param>
        /// <param name="bufferIndex">The index for the buffer to which the data will be copied.</param>
        /// <param name="length">The number of bytes to read.</param>
        /// <returns>The actual number of bytes read.</returns>
        public long GetBytes(int ordinal, long dataIndex,
            byte[] buffer, int bufferIndex, int length)
        {
            // A field whose value is not SqlBytes throws BackupException in GetSqlBytesField.
            return GetSqlBytesField(ordinal).Read(dataIndex, buffer, bufferIndex, length);
        }

        /// <summary>
        /// char GetChar(int ordinal)
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns>char</returns>
        [return: MarshalAs(UnmanagedType.U2)]
        public char GetChar(int ordinal)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads a stream of characters from the specified column offset into the buffer. Not supported.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <param name="dataIndex">The index within the data from which to start the read operation.</param>
        /// <param name="buffer">The buffer into which to read the stream of chars.</param>
        /// <param name="bufferIndex">The index for the buffer to which the data will be copied.</param>
        /// <param name="length">The number of chars to read.</param>
        /// <returns>The actual number of chars read.</returns>
        public long GetChars(int ordinal, long dataIndex,
            char[] buffer, int bufferIndex, int length)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Nested data readers are not supported; always returns null.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns>An System.Data.IDataReader.</returns>
        public IDataReader GetData(int ordinal)
        {
            return null;
        }

        /// <summary>
        /// bool IsDBNull(int ordinal)
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsDBNull(int ordinal)
        {
            // A field that is missing, or that is not a Field, counts as DB null. An unknown
            // ordinal still throws.
            Field field = m_currentRow[ConvertOrdinalToColumnId(ordinal)] as Field;
            return (field == null || field.IsNull);
        }

        /// <summary>
        /// Get the depth of nesting for the current row.
        /// </summary>
        /// <value>The depth of nesting for the current row.</value>
        public int Depth
        {
            get { return 0; }
        }

        /// <summary>
        /// bool IsClosed
        /// </summary>
        /// <value>The status of the data reader object.</value>
        public bool IsClosed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_closed; }
        }

        /// <summary>
        /// The number of rows changed, inserted, or deleted by execution of the SQL statement. 
        /// </summary>
        /// <value>
        /// The number of rows changed, inserted, or deleted by execution of the SQL statement.
        /// </value>
        public int RecordsAffected
        {
            // -1 is the IDataReader value for statements that change no rows.
            get { return -1; }
        }

        /// <summary>
        /// Closes the IDataReader Object.
        /// </summary>
        public void Close()
        {
            // Only the flag changes here; Dispose releases the native reader.
            m_closed = true;
        }

        /// <summary>
        /// Returns a DataTable that describes the column metadata of the IDataReader.
        /// </summary>
        /// <returns>A DataTable that describes the column metadata.</returns>
        public DataTable GetSchemaTable()
        {
            return null;
        }

        /// <summary>
        /// We don't support batches...
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool NextResult()
        {
            // The reader exposes a single result set.
            return false;
        }

        /// <summary>
        /// Advances to the next converted row. Once all rows are consumed, rethrows any exception
        /// raised by the read or convert thread, or closes the reader and returns false.
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Read()
        {
            // This blocks until a converted row or the end arrives. A null row is taken as the end
            // of the data.
            Row current = m_convertedRows.Dequeue();

            if (current != null)
            {
                m_currentRow = current;
                return true;
            }

            // The end-of-data path runs under m_monitor, so clearing the thread fields and reading
            // both exceptions happen together.
            using (new MonitorLock(m_monitor))
            {
                // The thread references are only dropped here; the threads are not joined.
                m_readThread = null;
                m_convertThread = null;

                // The read error is checked before the convert error, so when both threads failed,
                // the read error is the one thrown.
                Exception readException = m_readException;
                if (readException != null)
                    throw readException;

                Exception convertException = m_convertException;
                if (convertException != null)
                    throw convertException;

                // After the end there is no current row, so field accessors fail until a new row
                // exists.
                m_currentRow = null;

                m_closed = true;
            }

            return false;
        }

        /// <summary>
        /// Gets the Field object returned from the c++ class at the specified column name.
        /// </summary>
        private Field GetField(string columnName)
        {
            return m_currentRow[columnName] as Field;
        }

        /// <summary>
        /// Gets the Field object returned from the c++ class at the specified column index.
        /// </summary>
        /// <param name="columnIndex">The index of the column to return</param>
        private Field GetField(int columnIndex)
        {
            return m_currentRow[ConvertOrdinalToColumnId(columnIndex)] as Field;
        }

        /// <summary>
        /// Converts the ordinal from the source interface to the MetadataProvider interface.
        /// </summary>
        /// <param name="columnOrdinal">The column ordinal.</param>
        private int ConvertOrdinalToColumnId(int columnOrdinal)
        {
            // Ordinals outside the map throw IndexOutOfRangeException, as IDataReader callers
            // expect.
            if (m_ordinalToColumnId.ContainsKey(columnOrdinal))
                return m_ordinalToColumnId[columnOrdinal];

            throw new IndexOutOfRangeException(string.Format("Column {0} is out of range.", columnOrdinal));
        }

        /// <summary>
        /// Read thread entry point.
        /// </summary>
        /// <param name="object">The object.</param>
        private static void ReadThreadEntryPoint(object @object)
        {
            (@object as TableDataReader).InternalRead();
        }

        /// <summary>
        /// Convert thread entry point.
        /// </summary>
        /// <param name="object">The object.</param>
        private static void ConvertThreadEntryPoint(object @object)
        {
            (@object as TableDataReader).InternalConvert();
        }

        /// <summary>
        /// Starts the threads, a reader and convert thread each.
        /// </summary>
        private void StartThreads()
        {
            // The read thread starts before the convert thread. Both are foreground threads, so
            // they keep the process alive until they return.
            m_readThread = new Thread(ReadThreadEntryPoint);
            m_readThread.Start(this);

            m_convertThread = new Thread(ConvertThreadEntryPoint);
            m_convertThread.Start(this);
        }

        /// <summary>
        /// Increments the converted from thread pool counter.
        /// </summary>
        private void IncrementConvertedFromThreadPoolCounter()
        {
            // Interlocked is needed because pool threads and the client thread both update these
            // counters.
            Interlocked.Increment(ref m_convertedFromThreadPool);
        }

        /// <summary>
        /// Increments the converted from client thread counter.
        /// </summary>
        private void IncrementConvertedFromClientThreadCounter()
        {
            Interlocked.Increment(ref m_convertedFromClientThread);
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Managed resources are released first. The native reader is disposed in the finally
            // block, so it is released even if the managed release throws.
            if (disposing)
            {
                try
                {
                    ReleaseManagedResources();
                }
                finally
                {
                    m_pImpl.Dispose();
                }
            }
            else
            {
                // The finalizer path touches no managed objects.
                ReleaseNativeResources();
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing,
        /// or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets the SqlBytes value of the field at the specified column ordinal.
        /// </summary>
        /// <param name="columnOrdinal">The column ordinal.</param>
        private SqlBytes GetSqlBytesField(int columnOrdinal)
        {
            // A missing field throws NullReferenceException, and a non-binary value throws
            // BackupException.
            SqlBytes value = (m_currentRow[ConvertOrdinalToColumnId(columnOrdinal)] as Field).GetValue() as SqlBytes;
            if (value == null)
                throw new BackupException("Internal error (27)");
            return value;
        }
    }
}
