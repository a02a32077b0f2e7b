/*
 * Exposes a sequence of EventEntity objects as a forward-only, single-result-set IDataReader for
 * bulk insert, reading one entity at a time. Each Read turns the next entity into a fixed-order
 * object array with nulls replaced by DBNull. The typed getters and the indexer read from that
 * array by ordinal. Schema, name lookup and byte or char streaming are not supported, so a
 * consumer must map columns by position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using SelsaRen.Comply.Shared.Types;


namespace SelsaRen.Comply.Processor.Core
{
    /// <summary>
    /// Source to feed SqlBulkCopy or BulkInsertManager with collection of AuditEvent entities
    /// </summary>
    public class BulkInsertPackageReader : IDataReader
    {
        /// <summary>
        /// Created on the first Read and never reset, so a reader enumerates Events once; Read
        /// after the end returns false again.
        /// </summary>
        private IEnumerator<EventEntity> m_currentEnumeration;
        private int m_readEventsCount;
        /// <summary>
        /// Null before the first Read and after the last one, so getters called then fail with
        /// NullReferenceException.
        /// </summary>
        private object[] m_currentValues;
        private int m_fieldCount;

        public BulkInsertPackageReader(IEnumerable<EventEntity> events)
        {
            Events = events;
            // Builds one row from a blank entity just to count the columns; with the current
            // GetValues that count is 22.
            m_fieldCount = GetValues(new EventEntity()).Length; 
        }

        public IEnumerable<EventEntity> Events { get; private set; }

        #region IDataReader members
        public void Close()
        {
        }

        public int Depth
        {
            get { throw new NotSupportedException(); }
        }

        public System.Data.DataTable GetSchemaTable()
        {
            //Not used
            throw new NotSupportedException();
        }

        public bool IsClosed
        {
            get { return false; }
        }

        public bool NextResult()
        {
            return false;
        }

        public bool Read()
        {
            if (m_currentEnumeration == null)
            {
                m_currentEnumeration = Events.GetEnumerator();
                m_readEventsCount = 0;
            }

            if (!m_currentEnumeration.MoveNext())
            {
                m_currentValues = null;
                return false;
            }

            // Values are computed eagerly for the whole row, so the getters below only index into
            // the array.
            m_currentValues = GetValues(m_currentEnumeration.Current);
            m_readEventsCount++;
            return true;
        }

        public int RecordsAffected
        {
            // Counts rows read so far rather than rows written by a command.
            get { return m_readEventsCount; }
        }

        public void Dispose()
        {
        }

        public int FieldCount
        {
            get { return m_fieldCount; }
        }

        public bool GetBoolean(int i)
        {
            // These getters unbox directly, so the stored value must be exactly the requested
            // type; a DBNull or an int read through GetInt64 throws InvalidCastException.
            return (bool)m_currentValues[i];
        }

        public byte GetByte(int i)
        {
            return (byte)m_currentValues[i];
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            throw new NotSupportedException();
        }

        public char GetChar(int i)
        {
            return (char)m_currentValues[i];
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            throw new NotSupportedException();
        }

        public IDataReader GetData(int i)
        {
            throw new NotSupportedException();
        }

        public string GetDataTypeName(int i)
        {
            throw new NotSupportedException();
        }

        public DateTime GetDateTime(int i)
        {
            return (DateTime)m_currentValues[i];
        }

        public decimal GetDecimal(int i)
        {
            return (decimal)m_currentValues[i];
        }

        public double GetDouble(int i)
        {
            return (double)m_currentValues[i];
        }

        public Type GetFieldType(int i)
        {
            throw new NotSupportedException();
        }

        public float GetFloat(int i)
        {
            return (float)m_currentValues[i];
        }

        public Guid GetGuid(int i)
        {
            return (Guid)m_currentValues[i];
        }

        public short GetInt16(int i)
        {
            return (short)m_currentValues[i];
        }

        public int GetInt32(int i)
        {
            return (int)m_currentValues[i];
        }

        public long GetInt64(int i)
        {
            return (long)m_currentValues[i];
        }

        public string GetName(int i)
        {
            throw new NotSupportedException();
        }

        public int GetOrdinal(string name)
        {
            throw new NotSupportedException();
        }

        public string GetString(int i)
        {
            return (string)m_currentValues[i];
        }

        public object GetValue(int i)
        {
            return m_currentValues[i];
        }

        public int GetValues(object[] values)
        {
            throw new NotSupportedException();
        }

        public bool IsDBNull(int i)
        {
            // True for fields that were null on the entity, because GetValues turned them into
            // DBNull.
            return m_currentValues[i] == DBNull.Value;
        }

        public object this[string name]
        {
            get { throw new NotSupportedException(); }
        }

        public object this[int i]
        {
            get { return m_currentValues[i]; }
        }
        #endregion
        /// <summary>
        /// Column order here is the contract with the destination table's column list; inserting or
        /// moving an entry shifts every later ordinal.
        /// </summary>
        private object[] GetValues(EventEntity eventEntity)
        {
            //Make sure order is the same as column list specified
            var values = new object[]
            {
                eventEntity.Id,
                eventEntity.PackageId,
                eventEntity.RowTime,
                eventEntity.RowHash,
                DBNull.Value,
                eventEntity.Operation,
                eventEntity.ServerNameId,
                eventEntity.StartTime,
                eventEntity.Duration,
                eventEntity.ApplicationNameId,
                eventEntity.ClientHostNameId,
                eventEntity.DatabaseNameId,
                eventEntity.DatabaseId,
                eventEntity.Success,
                eventEntity.LoginNameId,
                eventEntity.SchemaNameId,
                eventEntity.ObjectNameId,
                eventEntity.ObjectId,
                eventEntity.TransactionId,
                eventEntity.TextData,
                eventEntity.AccessedObjectsList,
                eventEntity.Error,
            };

            // Null properties become DBNull so bulk insert writes SQL NULL; the fifth column is
            // DBNull on every row.
            return values.Select(p => p ?? DBNull.Value).ToArray();
        }
    }
}
