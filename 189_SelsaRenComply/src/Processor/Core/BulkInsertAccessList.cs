/*
 * Exposes a sequence of AccessedObjectEntity items as a forward-only IDataReader, so a consumer
 * that pulls rows through Read and reads columns by index gets one seven-column row per entity.
 * Read advances a lazily created enumerator and turns the current entity into an object array
 * through the private GetValues, and every indexed getter then reads from that array. The column
 * count is fixed in the constructor by converting a blank entity the same way. Null entity values
 * reach readers as DBNull.Value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Processor.Core
{
    public class BulkInsertAccessList : IDataReader
    {
        /// <summary>
        /// Created on the first Read call and never reset, so the sequence is enumerated once;
        /// later Read calls keep calling MoveNext on the same finished enumerator and return false.
        /// </summary>
        private IEnumerator<AccessedObjectEntity> m_currentEnumeration;
        private int m_readEventsCount;
        /// <summary>
        /// Column values of the current row; null before the first Read and again once Read has
        /// returned false, so there is no current row to read at those times.
        /// </summary>
        private object[] m_currentValues;
        private int m_fieldCount;

        public BulkInsertAccessList(IEnumerable<AccessedObjectEntity> accessList)
        {
            AccessList = accessList;
            // Converting a default entity gives the fixed row layout, so FieldCount is 7 whatever
            // the list holds, including an empty list.
            m_fieldCount = GetValues(new AccessedObjectEntity()).Length;
        }

        public IEnumerable<AccessedObjectEntity> AccessList { get; private set; }

        #region IDataReader members

        #region not implemented 

        public void Close()
        {
        }

        public int Depth
        {
            get { throw new NotImplementedException(); }
        }

        public DataTable GetSchemaTable()
        {
            throw new NotImplementedException();
        }

        public bool IsClosed
        {
            get { return false; }
        }

        public bool NextResult()
        {
            return false;
        }

        #endregion
        /// <summary>
        /// Returns false on the very first call when the list is empty, since MoveNext fails before
        /// any row is built.
        /// </summary>
        public bool Read()
        {
            if (m_currentEnumeration == null)
            {
                m_currentEnumeration = AccessList.GetEnumerator();
                m_readEventsCount = 0;
            }


            if (!m_currentEnumeration.MoveNext())
            {
                m_currentValues = null;
                return false;
            }

            // The row array is rebuilt for each entity, so values read from the previous row are
            // not kept.
            m_currentValues = GetValues(m_currentEnumeration.Current);
            m_readEventsCount++;
            return true;

        }

        /// <summary>
        /// Counts rows produced by Read so far, starting at 0 before the first call; it says
        /// nothing about rows stored anywhere.
        /// </summary>
        public int RecordsAffected
        {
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
            // Each typed getter unboxes directly, so the requested type must match the boxed type
            // exactly: GetInt64 on a column holding a boxed int throws InvalidCastException.
            return (bool) m_currentValues[i];
        }

        public byte GetByte(int i)
        {
            return (byte) m_currentValues[i];
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            throw new NotImplementedException();
        }

        public char GetChar(int i)
        {
            return (char) m_currentValues[i];
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            throw new NotImplementedException();
        }

        public IDataReader GetData(int i)
        {
            throw new NotImplementedException();
        }

        public string GetDataTypeName(int i)
        {
            throw new NotImplementedException();
        }

        public DateTime GetDateTime(int i)
        {
            return (DateTime) m_currentValues[i];
        }

        public decimal GetDecimal(int i)
        {
            return (decimal) m_currentValues[i];

        }

        public double GetDouble(int i)
        {
            return (double) m_currentValues[i];
        }

        public Type GetFieldType(int i)
        {
            throw new NotImplementedException();
        }

        public float GetFloat(int i)
        {
            return (float) m_currentValues[i];
        }

        public Guid GetGuid(int i)
        {
            return (Guid) m_currentValues[i];
        }

        public short GetInt16(int i)
        {
            return (Int16) m_currentValues[i];
        }

        public int GetInt32(int i)
        {
            return (Int32) m_currentValues[i];
        }

        public long GetInt64(int i)
        {
            return (Int64) m_currentValues[i];
        }

        public string GetName(int i)
        {
            throw new NotImplementedException();
        }

        public int GetOrdinal(string name)
        {
            throw new NotImplementedException();
        }

        public string GetString(int i)
        {
            return (string) m_currentValues[i];
        }

        public object GetValue(int i)
        {
            return m_currentValues[i];
        }

        public int GetValues(object[] values)
        {
            throw new NotImplementedException();
        }

        public bool IsDBNull(int i)
        {
            // Also true for entity fields that were null, because GetValues replaced them with
            // DBNull.Value.
            return m_currentValues[i] == DBNull.Value;
        }

        public object this[string name]
        {
            get{ throw new NotImplementedException();}
        }

        public object this[int i]
        {
            get { return m_currentValues[i]; }
        }

      

        /// <summary>
        /// The order here defines the row layout: positions 0 and 6 always hold DBNull.Value, and
        /// positions 1 to 5 carry EventId, SchemaNameId, ObjectNameId, RowTime and RowHash.
        /// </summary>
        private object[] GetValues(AccessedObjectEntity accessListEntity)
        {
            var values = new object[]
                {
                    DBNull.Value,
                    accessListEntity.EventId,
                    accessListEntity.SchemaNameId,
                    accessListEntity.ObjectNameId,
                    accessListEntity.RowTime,
                    accessListEntity.RowHash,
                    DBNull.Value, 
                };
            // Replaces any null, such as a null RowHash, with DBNull.Value so consumers see a
            // database null instead of a null reference.
            return values.Select(p => p ?? DBNull.Value).ToArray();
        }

        #endregion
    }
}
