/*
 * Presents the events of a PackageReader as an IDataReader, one row per event, for a consumer that
 * pulls rows with Read and reads columns by ordinal. Each Read advances the event enumerator and a
 * parallel list of PackageDataReaderItemCache entries in step. GetValues checks that both carry
 * the same Id, merges them into an EventEntity, hashes it, and flattens it into a fixed-order
 * value array. As rows are read, each row hash is collected in CalculatedHashes, and the raw
 * access-list XML is stored in AccessListData under the new row Id. Only ordinal access works;
 * name lookup, schema and metadata members throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SelsaRen.Comply.Processor.Helpers;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Processor.Packages
{
    internal sealed class PackageDataReaderAdapter : IDataReader
    {
        /// <summary>
        /// Stays null until the first Read, and that null is what makes Read create both
        /// enumerators.
        /// </summary>
        private IEnumerator<AuditEvent> m_currentEnumeration;

        /// <summary>
        /// Walks m_itemsCache in step with m_currentEnumeration, one item per event, so the list
        /// must be in the same order as the package's events.
        /// </summary>
        private IEnumerator<PackageDataReaderItemCache> m_cacheEnumerator;
        /// <summary>
        /// Set to zero when enumeration starts and raised once per row produced; RecordsAffected
        /// reports it.
        /// </summary>
        private int m_readEventsCount;
        private List<PackageDataReaderItemCache> m_itemsCache;
        /// <summary>
        /// Holds the current row; it is null before the first Read and after Read returns false,
        /// and every getter indexes it directly.
        /// </summary>
        private object[] m_currentValues;
        private PackageReader m_reader;
        /// <summary>
        /// Receives one hash per row in read order and is never cleared, so after a full pass it
        /// holds one entry per event.
        /// </summary>
        private List<byte[]> m_calculatedHashes = new List<byte[]>();

        private Profiler m_profiler = new Profiler();

        internal PackageDataReaderAdapter(PackageReader reader, List<PackageDataReaderItemCache> itemsCache)
        {
            // itemsCache is not checked here; a null list fails only when the first Read calls
            // GetEnumerator on it.
            CodeContract.ArgumentNotNull(reader, "reader");
            m_reader = reader;
            m_itemsCache = itemsCache;
            AccessListData = new Dictionary<Guid, string>();
        }

        /// <summary>
        /// Returns the live list, so reading it partway through enumeration shows only the rows
        /// read so far.
        /// </summary>
        public IEnumerable<byte[]> CalculatedHashes
        {
            get 
            {
                return m_calculatedHashes;
            }
        }

        /// <summary>
        /// Only drops the reader reference so that IsClosed becomes true; the enumerators are
        /// released by Dispose, not here.
        /// </summary>
        public void Close()
        {
            m_reader = null;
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
            get { return m_reader == null; }
        }

        /// <summary>
        /// The adapter exposes a single result set.
        /// </summary>
        public bool NextResult()
        {
            return false;
        }

        /// <summary>
        /// With three events, calls one to three return true and fill m_currentValues; the fourth
        /// returns false and clears it.
        /// </summary>
        public bool Read()
        {
           
            if (m_currentEnumeration == null)
            {
                m_currentEnumeration = m_reader.GetEnumerator();
                m_readEventsCount = 0;
                m_cacheEnumerator = m_itemsCache.GetEnumerator();
            }

            // The end of the data is decided by the event stream alone; the cache list does not
            // stop the loop.
            if (!m_currentEnumeration.MoveNext())
            {
                m_currentValues = null;
                return false;
            }

            // The result of MoveNext is ignored here; the pairing is checked by the Id comparison
            // in GetValues.
            m_cacheEnumerator.MoveNext();
            m_currentValues = GetValues(m_currentEnumeration.Current);

            m_readEventsCount++;

            return true;
        }

        /// <summary>
        /// Reports the number of rows read so far rather than a number of rows changed.
        /// </summary>
        public int RecordsAffected
        {
            get { return m_readEventsCount; }
        }

        /// <summary>
        /// Both fields are set back to null, so a later Read would call GetEnumerator on the reader
        /// again and reset the count to zero.
        /// </summary>
        public void Dispose()
        {
            if (m_currentEnumeration != null)
            {
                m_currentEnumeration.Dispose();
                m_currentEnumeration = null;
            }

            if (m_cacheEnumerator != null)
            {
                m_cacheEnumerator.Dispose();
                m_cacheEnumerator = null;
            }

            m_currentValues = null;
        }

        /// <summary>
        /// The same constant sizes the array built in GetValues, so the reported field count
        /// matches the row length.
        /// </summary>
        public int FieldCount
        {
            get { return ComplyEventTableProperties.COLUMN_COUNT; }
        }

        /// <summary>
        /// The typed getters unbox directly, so the stored type must match exactly: GetInt64 on a
        /// boxed int throws InvalidCastException, and so does any getter on a DBNull slot.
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
            throw new NotImplementedException();
        }

        public char GetChar(int i)
        {
            return (char)m_currentValues[i];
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
            throw new NotImplementedException();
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
            throw new NotImplementedException();
        }

        public int GetOrdinal(string name)
        {
            throw new NotImplementedException();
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
            throw new NotImplementedException();
        }

        public bool IsDBNull(int i)
        {
            // This works because SetValue turns every null, including empty nullable properties,
            // into DBNull.Value.
            return m_currentValues[i] == DBNull.Value;
        }

        public object this[string name]
        {
            get { throw new NotImplementedException(); }
        }

        public object this[int i]
        {
            get 
            {
                return m_currentValues[i];
            }
        }

        /// <summary>
        /// Writes at index and then advances it, so the order of the calls alone decides the column
        /// order.
        /// </summary>
        private static void SetValue(object[] values, ref int index, object value)
        {
            values[index] = (value == null || value.Equals(null)) ? DBNull.Value : value;
            ++index;
        }

        private object[] GetValues(AuditEvent auditEvent)
        {
            var complementaryData = m_cacheEnumerator.Current;

            // If the event and the cache item disagree, the ArgumentException comes out of Read
            // and stops the load. No row is produced for that event.
            if (complementaryData.Id != auditEvent.Id)
            {
                throw new ArgumentException(string.Format("Expected Id for cache is not valid. " +
                                                          "AuditEvent and PackageDataReaderItemCache are out of sync. {0}" +
                                                          "AuditEvent : {1}{0}" +
                                                          "PackageDataReaderItemCache : {2}",
                                                          Environment.NewLine,
                                                          auditEvent.Id,
                                                          complementaryData.Id));
            }

            // Each row gets a fresh Guid and the local read time, so two reads of the same package
            // produce different Ids and hashes. An OperationCategory of zero is stored as null,
            // and an empty access list is stored as null instead of formatted text.
            var e = new EventEntity()
            {
                Id = Guid.NewGuid(),
                CreateTime = auditEvent.CreateTime,
                PackageId = auditEvent.PackageId,
                PackageEventOrdinal = auditEvent.EventOrdinal,
                EventType = (int)auditEvent.Type,
                RowTime = DateTimeOffset.Now,
                ServerNameId = complementaryData.ServerNameId,
                EventClass = auditEvent.EventClass,
                EventSubClass = auditEvent.EventSubClass,
                StartTime = auditEvent.StartTime,
                EndTime = auditEvent.EndTime,
                Duration = auditEvent.Duration,
                ApplicationNameId = complementaryData.ApplicationNameId,
                ClientHostNameId = complementaryData.ClientHostNameId,
                LoginNameId = complementaryData.LoginNameId,
                LoginSidId = complementaryData.LoginSidId,
                DatabaseNameId = complementaryData.DatabaseNameId,
                DatabaseId = auditEvent.DatabaseId,
                Success = auditEvent.Success,
                IsSystem = auditEvent.IsSystem,
                ObjectType = auditEvent.ObjectType,
                ObjectId = auditEvent.ObjectId,
                SchemaNameId = complementaryData.SchemaNameId,
                ObjectNameId = complementaryData.ObjectNameId,
                TransactionId = auditEvent.TransactionId,
                TextData = auditEvent.TextData,
                Operation = auditEvent.Operation,
                OperationCategory = auditEvent.OperationCategory != 0
                                        ? (short?)auditEvent.OperationCategory
                                        : null,
                AccessedObjectsList = (string.IsNullOrEmpty(auditEvent.AccessList))
                                        ? null
                                        : GetAccessedObjectsListFormatted(auditEvent.AccessList),
                SessionLoginNameId = complementaryData.SessionLoginNameId,
                Error = auditEvent.Error,
                LinkedServerNameId = complementaryData.LinkedServerNameId,
                TargetLoginNameId = complementaryData.TargetLoginNameId,
                TargetLoginSidId = complementaryData.TargetLoginSidId,
                TargetUserNameId = complementaryData.TargetUserNameId,
                ActorCustomData = auditEvent.ActorCustomData
            };

            // The hash is taken after every field, including the new Id and RowTime, has been set.
            // It then goes into both the row and CalculatedHashes.
            e.RowHash = ComplyDataIntegrity.CalculateProprietaryVarHash(e, null);
            m_calculatedHashes.Add(e.RowHash);

            // Only rows that have an access list get an entry, keyed by the new row Id. The stored
            // value is the raw XML, not the formatted text written to the row.
            if (e.AccessedObjectsList != null)
            {
                AccessListData.Add(e.Id, auditEvent.AccessList);
            }

            // create result
            var values = new object[ComplyEventTableProperties.COLUMN_COUNT];
            // The array has COLUMN_COUNT slots and is filled by 38 calls, so the two must agree:
            // extra calls throw IndexOutOfRangeException, and missing ones leave trailing slots
            // null.
            var index = 0;
            SetValue(values, ref index, e.Id);
            SetValue(values, ref index, e.CreateTime);
            SetValue(values, ref index, e.PackageId);
            SetValue(values, ref index, e.PackageEventOrdinal);
            SetValue(values, ref index, e.EventType);
            SetValue(values, ref index, e.RowTime);
            SetValue(values, ref index, e.RowHash);
            // The column at index 7 is DBNull for every row, which puts ServerNameId at index 8.
            SetValue(values, ref index, DBNull.Value);
            SetValue(values, ref index, e.ServerNameId);
            SetValue(values, ref index, e.EventClass);
            SetValue(values, ref index, e.EventSubClass);
            SetValue(values, ref index, e.StartTime);
            SetValue(values, ref index, e.EndTime);
            SetValue(values, ref index, e.Duration);
            SetValue(values, ref index, e.ApplicationNameId);
            SetValue(values, ref index, e.ClientHostNameId);
            SetValue(values, ref index, e.LoginNameId);
            SetValue(values, ref index, e.LoginSidId);
            SetValue(values, ref index, e.DatabaseNameId);
            SetValue(values, ref index, e.DatabaseId);
            SetValue(values, ref index, e.Success);
            SetValue(values, ref index, e.IsSystem);
            SetValue(values, ref index, e.ObjectType);
            SetValue(values, ref index, e.ObjectId);
            SetValue(values, ref index, e.SchemaNameId);
            SetValue(values, ref index, e.ObjectNameId);
            SetValue(values, ref index, e.TransactionId);
            SetValue(values, ref index, e.TextData);
            SetValue(values, ref index, e.Operation);
            SetValue(values, ref index, e.OperationCategory);
            SetValue(values, ref index, e.AccessedObjectsList);
            SetValue(values, ref index, e.SessionLoginNameId);
            SetValue(values, ref index, e.Error);
            SetValue(values, ref index, e.LinkedServerNameId);
            SetValue(values, ref index, e.TargetLoginNameId);
            SetValue(values, ref index, e.TargetLoginSidId);
            SetValue(values, ref index, e.TargetUserNameId);
            SetValue(values, ref index, e.ActorCustomData);

            return values;
        }

        /// <summary>
        /// For example,
        /// "&lt;Objects&gt;&lt;Object&gt;&lt;Schema&gt;dbo&lt;/Schema&gt;&lt;Name&gt;T1&lt;/Name&gt;&lt;/Object&gt;&lt;Object&gt;&lt;Schema&gt;s&lt;/Schema&gt;&lt;Name&gt;T2&lt;/Name&gt;&lt;/Object&gt;&lt;/Objects&gt;"
        /// becomes "dbo.T1, s.T2, ". The first TrimEnd removes the trailing space and the second
        /// removes the comma, which gives "dbo.T1, s.T2". The space has to go first, or the comma
        /// would not be at the end.
        /// </summary>
        private string GetAccessedObjectsListFormatted(string accessListXml)
        {
            if (accessListXml != null)
            {
                return accessListXml.Replace("<Objects>", "").Replace("</Objects>", "")
                                    .Replace("<Object>", "").Replace("</Object>", ", ")
                                    .Replace("<Schema>", "").Replace("</Schema>", ".")
                                    .Replace("<Name>", "").Replace("</Name>", "").TrimEnd().TrimEnd(",".ToCharArray());
            }
            else
            {
                return string.Empty;
            }            
        }

        /// <summary>
        /// GetValues fills this with one entry per row that has an access list; the public setter
        /// lets a caller replace the dictionary.
        /// </summary>
        public Dictionary<Guid, string> AccessListData { get; set; }

        /// <summary>
        /// Calls to this method are removed from builds that do not define DEBUG, so there the
        /// default Profiler stays in place.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        internal void SetProfiler(Profiler profiler)
        {
            m_profiler = profiler;
        }
    }
}
