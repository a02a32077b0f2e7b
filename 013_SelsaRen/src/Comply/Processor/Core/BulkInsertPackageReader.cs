/*
 * Adapts a sequence of EventEntity objects into a forward-only IDataReader in which each entity is
 * one row of 22 values in a fixed order. Read starts enumerating on its first call, moves to the
 * next entity and turns it into an object array once per row. The typed getters, the indexer and
 * IsDBNull then read from that cached array by ordinal. FieldCount is worked out in the
 * constructor from a blank entity, so it is known before any row is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Processor.Core
{
	public class BulkInsertPackageReader : System.Data.IDataReader
	{
		/// <summary>
		/// Null until the first Read, which creates the enumerator from Events.
		/// </summary>
		IEnumerator<EventEntity> m_currentEnumeration;
		/// <summary>
		/// Counts the rows Read has returned, and RecordsAffected reports it.
		/// </summary>
		int m_readEventsCount = 0;

		/// <summary>
		/// Holds the current row; it is null before the first Read and after the end, so any getter
		/// called then throws NullReferenceException.
		/// </summary>
		object[] m_currentValues = null;
		int m_fieldCount;

		public BulkInsertPackageReader(IEnumerable<EventEntity> events)
		{
			Events = events;
			// Builds a row from a default entity just to count its entries, which gives 22.
			m_fieldCount = GetValues(new EventEntity()).Length;
		}

		public IEnumerable<EventEntity> Events { get; private set; }

		#region IDataReader members

		/// <summary>
		/// Close keeps no state, so IsClosed still reports false afterwards.
		/// </summary>
		public void Close()
		{}

		public int Depth
		{
			get
			{ throw new NotImplementedException(); }
		}

		public DataTable GetSchemaTable()
		{ throw new NotImplementedException(); }

		public bool IsClosed
		{
			get
			{ return false; }
		}

		/// <summary>
		/// Only one result set is ever exposed.
		/// </summary>
		public bool NextResult()
		{ return false; }

		public bool Read()
		{

			if (m_currentEnumeration == null)
			{
				m_currentEnumeration = Events.GetEnumerator();
				m_readEventsCount = 0; //in case of reusing this object
			}

			// At the end of the sequence the row is cleared and false is returned, so getters can
			// no longer return stale values.
			if (!m_currentEnumeration.MoveNext())
			{
				m_currentValues = null;
				return false;
			}

			// The entity is turned into values once per row, so each getter only has to index and
			// cast.
			m_currentValues = GetValues(m_currentEnumeration.Current);
			m_readEventsCount += 1;
			return true;
		}

		/// <summary>
		/// This is the number of rows handed out so far, not a count reported by any database.
		/// </summary>
		public int RecordsAffected
		{
			get
			{ return m_readEventsCount; }
		}

		#endregion

		#region IDisposable members

		public void Dispose()
		{}

		#endregion

		#region IDataRecord members

		public int FieldCount
		{
			get
			{ return m_fieldCount; }
		}

		/// <summary>
		/// Each typed getter unboxes the stored value, so the type must match exactly; for example,
		/// a boxed Int32 read through GetInt64 throws InvalidCastException.
		/// </summary>
		public bool GetBoolean(int i)
		{ return (bool) m_currentValues[i]; }

		public byte GetByte(int i)
		{ return (byte) m_currentValues[i]; }

		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
		{ throw new NotImplementedException(); }

		public char GetChar(int i)
		{ return (char) m_currentValues[i]; }

		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
		{ throw new NotImplementedException(); }

		public IDataReader GetData(int i)
		{ throw new NotImplementedException(); }

		public string GetDataTypeName(int i)
		{ throw new NotImplementedException(); }

		public DateTime GetDateTime(int i)
		{ return (DateTime) m_currentValues[i]; }

		public decimal GetDecimal(int i)
		{ return (decimal) m_currentValues[i]; }

		public double GetDouble(int i)
		{ return (double) m_currentValues[i]; }

		public Type GetFieldType(int i)
		{ throw new NotImplementedException(); }

		public float GetFloat(int i)
		{ return (float) m_currentValues[i]; }

		public Guid GetGuid(int i)
		{ return (Guid) m_currentValues[i]; }

		public Int16 GetInt16(int i)
		{ return (Int16) m_currentValues[i]; }

		public Int32 GetInt32(int i)
		{ return (Int32) m_currentValues[i]; }

		public Int64 GetInt64(int i)
		{ return (Int64) m_currentValues[i]; }

		public string GetName(int i)
		{ throw new NotImplementedException(); }

		public int GetOrdinal(string name)
		{ throw new NotImplementedException(); }

		public string GetString(int i)
		{ return (string) m_currentValues[i]; }

		public object GetValue(int i)
		{ return m_currentValues[i]; }

		public int GetValues(object[] values)
		{ throw new NotImplementedException(); }

		/// <summary>
		/// This check works because GetValues has already replaced every null with DBNull.Value.
		/// </summary>
		public bool IsDBNull(int i)
		{ return m_currentValues[i] == DBNull.Value; }

		public object this[string name]
		{
			get
			{ throw new NotImplementedException(); }
		}

		public object this[int i]
		{
			get
			{ return m_currentValues[i]; }
		}

		#endregion

		/// <summary>
		/// Each value's array position is its ordinal, so reordering entries changes what every
		/// ordinal reads; LogId at ordinal 4 is always DBNull.
		/// </summary>
		object[] GetValues(EventEntity eventEntity)
		{
			var values = new object[]
			             {
				             eventEntity.Id, //"RowId",
				             eventEntity.PackageId, //"PackageId",
				             eventEntity.RowTime, //"RowTime",
				             eventEntity.RowHash, //"RowHash",
				             DBNull.Value, //"LogId",
				             eventEntity.Operation, //"Operation",
				             eventEntity.ServerNameId, //"ServerNameId",
				             eventEntity.StartTime, //"StartTime",
				             eventEntity.Duration, //"Duration",
				             eventEntity.ApplicationNameId, //"ApplicationNameId",
				             eventEntity.ClientHostNameId, //"ClientHostNameId"
				             eventEntity.DatabaseNameId, //"DatabaseNameId"
				             eventEntity.DatabaseId, //"DatabaseId"
				             eventEntity.Success, //"Success"
				             eventEntity.LoginNameId, //"LoginNameId"
				             eventEntity.SchemaNameId, //"SchemaNameId"
				             eventEntity.ObjectNameId, //"ObjectNameId"
				             eventEntity.ObjectId, //"ObjectId"
				             eventEntity.TransactionId, //"TransactionId"
				             eventEntity.TextData, //"TextData"
				             eventEntity.AccessedObjectsList, //"AccessedObjectsList"
				             eventEntity.Error, //"Error"
			             };

			// Nulls become DBNull.Value; for example, a null TextData at ordinal 19 makes
			// IsDBNull(19) return true.
			return values.Select(p => p ?? DBNull.Value).ToArray();
		}
	}
}
