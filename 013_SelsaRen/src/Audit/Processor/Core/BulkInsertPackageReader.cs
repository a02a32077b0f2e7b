/*
 * Exposes a sequence of EventEntity objects as a forward-only IDataReader, so each event becomes
 * one row of 22 positional columns. Read takes the next event from an enumerator that it creates
 * on first use. It turns that event into an object array through the private GetValues, replacing
 * nulls with DBNull, and the indexers and typed getters then read from that array. Column names,
 * schema and type metadata all throw NotSupportedException, so a consumer must map columns by
 * ordinal. Close and Dispose do nothing, and the sequence is walked only once.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SelsaRen.Audit.Shared.Types;

namespace SelsaRen.Audit.Processor.Core
{
    public class BulkInsertPackageReader : IDataReader
    {
        #region Fields

        /// <summary>
        /// Created on the first Read and kept afterwards, so Events is enumerated a single time and
        /// further Reads after the end keep returning false.
        /// </summary>
        private IEnumerator<EventEntity> m_currentEnumeration;
        /// <summary>
        /// Values of the current row; null before the first Read and after Read returns false, so
        /// the value accessors may be called only while Read's last result was true.
        /// </summary>
        private object[] m_currentValues;
        private int m_fieldCount;
        private int m_readEventsCount;

        #endregion


        #region Constructor

        public BulkInsertPackageReader(IEnumerable<EventEntity> events)
        {
            Events = events;
            // Counts columns by building a row from a blank EventEntity; this yields 22 because
            // the array length does not depend on field values.
            m_fieldCount = GetValues(new EventEntity()).Length;
        }

        #endregion


        #region Properties

        public int Depth
        {
            get { throw new System.NotSupportedException(); }
        }

        public IEnumerable<EventEntity> Events { get; private set; }

        public int FieldCount
        {
            get { return m_fieldCount; }
        }

        public bool IsClosed
        {
            get { return false; }
        }

        /// <summary>
        /// Number of rows Read has produced so far, not a count reported by a database.
        /// </summary>
        public int RecordsAffected
        {
            get { return m_readEventsCount; }
        }

        #endregion


        #region Indexers

        public object this[string name]
        {
            get { throw new System.NotSupportedException(); }
        }

        public object this[int i]
        {
            get { return m_currentValues[i]; }
        }

        #endregion


        #region Public methods

        public void Close()
        {

        }

        public void Dispose()
        {
            
        }

        /// <summary>
        /// The typed getters unbox without conversion, so the requested type must match the boxed
        /// value exactly: GetInt64 on a column holding a boxed int throws InvalidCastException, as
        /// does any getter on a DBNull slot, so check IsDBNull first.
        /// </summary>
        public bool GetBoolean(int i)
        {
            return (bool)m_currentValues[i];
        }

        public byte GetByte(int i)
        {
            return (byte)m_currentValues[i];
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            throw new System.NotSupportedException();
        }

        public char GetChar(int i)
        {
            return (char)m_currentValues[i];
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            throw new System.NotSupportedException();
        }

        public IDataReader GetData(int i)
        {
            throw new System.NotSupportedException();
        }

        public string GetDataTypeName(int i)
        {
            throw new System.NotSupportedException();
        }

        public System.DateTime GetDateTime(int i)
        {
            return (System.DateTime)m_currentValues[i];
        }

        public decimal GetDecimal(int i)
        {
            return (decimal)m_currentValues[i];
        }

        public double GetDouble(int i)
        {
            return (double)m_currentValues[i];
        }

        public System.Type GetFieldType(int i)
        {
            throw new System.NotSupportedException();
        }

        public float GetFloat(int i)
        {
            return (float)m_currentValues[i];
        }

        public System.Guid GetGuid(int i)
        {
            return (System.Guid)m_currentValues[i];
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
            throw new System.NotSupportedException();
        }

        public int GetOrdinal(string name)
        {
            throw new System.NotSupportedException();
        }

        public DataTable GetSchemaTable()
        {
            throw new System.NotSupportedException();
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
            throw new System.NotSupportedException();
        }

        public bool IsDBNull(int i)
        {
            return m_currentValues[i] == System.DBNull.Value;
        }

        public bool NextResult()
        {
            return false;
        }

        public bool Read()
        {
            // The enumerator is obtained here rather than in the constructor, so constructing the
            // reader does not start enumerating Events.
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

            // Current is an EventEntity, so this resolves to the private overload that builds the
            // row, not the public GetValues(object[]) that throws.
            m_currentValues = GetValues(m_currentEnumeration.Current);
            m_readEventsCount++;

            return true;
        }

        #endregion

        #region Private methods

        private object[] GetValues(EventEntity eventEntity)
        {
            // Element order defines the column ordinals, and the fifth column is always DBNull
            // whatever the event holds; the Select maps every other null property to DBNull so
            // IsDBNull reports it.
            return new object[]
            {
                eventEntity.Id,
                eventEntity.PackageId,
                eventEntity.RowTime,
                eventEntity.RowHash,
                System.DBNull.Value,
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
                eventEntity.Error
            }
                .Select(p => p ?? System.DBNull.Value)
                .ToArray();
        }

        #endregion

    }
}
