/*
 * Presents a sequence of objects as a forward-only IDataReader with a single result set, whose
 * columns are property descriptors addressed by ordinal. Read creates the enumerator on its first
 * call. It copies each property value of the current item into one reused buffer, storing null as
 * DBNull, and the typed getters cast from that buffer. Close drops the source and buffer, and
 * Dispose releases the enumerator. Members that need names or schema throw NotSupportedException,
 * except GetOrdinal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    public sealed class PocoToDataReaderAdapter<PocoType> : IDataReader
    {
        #region Fields

        /// <summary>
        /// Created by the first Read. It is null before that and after Close or Dispose.
        /// </summary>
        IEnumerator<PocoType> m_currentEnumeration;
        /// <summary>
        /// One slot per property for the current row, reused by each Read. It is null before the
        /// first Read and after the sequence ends.
        /// </summary>
        object[] m_currentValues;
        PropertyDescriptorCollection m_properties;
        /// <summary>
        /// Rows read so far, also reported as RecordsAffected.
        /// </summary>
        int m_readItems;

        IEnumerable<PocoType> m_values;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Uses every property TypeDescriptor reports for PocoType, so FieldCount equals that count
        /// and ordinal i is the i-th descriptor.
        /// </summary>
        public PocoToDataReaderAdapter(IEnumerable<PocoType> values)
           : this(values, TypeDescriptor.GetProperties(typeof(PocoType)))
        {
        }

        /// <summary>
        /// Allows a chosen subset or order of properties to become the columns.
        /// </summary>
        internal PocoToDataReaderAdapter(IEnumerable<PocoType> values, PropertyDescriptorCollection properties)
        {
            CodeContract.ArgumentNotNull(values, "values");
            CodeContract.ArgumentNotNull(properties, "properties");

            m_values = values;
            m_properties = properties;
        }

        #endregion Constructors

        #region Properties

        public int Depth
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public int FieldCount
        {
            get
            {
                return m_properties.Count;
            }
        }

        public bool IsClosed
        {
            get
            {
                // Only Close clears m_values, so the reader still reports open after Dispose.
                return m_values == null;
            }
        }

        public int RecordsAffected
        {
            get
            {
                return m_readItems;
            }
        }

        public object this[string name]
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public object this[int i]
        {
            get
            {
                // Valid only after a Read that returned true; before that or after the end, the
                // buffer is null.
                return m_currentValues[i];
            }
        }

        #endregion Properties

        #region Methods

        public void Close()
        {
           this.m_values = null;
           this.m_currentEnumeration = null;
           this.m_currentValues = null;
        }

        public void Dispose()
        {
           if (this.m_currentEnumeration != null)
           {
              this.m_currentEnumeration.Dispose();
              this.m_currentEnumeration = null;
           }

           this.m_currentValues = null;
        }

        /// <summary>
        /// This and the other typed getters unbox directly, so the value's runtime type must match
        /// exactly. An int read through GetInt64, or a DBNull read through any of them, throws
        /// InvalidCastException.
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
           throw new NotSupportedException();
        }

        public char GetChar(int i)
        {
            return (char) m_currentValues[i];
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
           throw new NotSupportedException();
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
            return (short) m_currentValues[i];
        }

        public int GetInt32(int i)
        {
            return (int) m_currentValues[i];
        }

        public long GetInt64(int i)
        {
            return (long) m_currentValues[i];
        }

        public string GetName(int i)
        {
           throw new NotSupportedException();
        }

        /// <summary>
        /// Tries a case-sensitive match first and a case-insensitive one second. So "id" finds a
        /// property Id only when no property is named id exactly. With no match it throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int GetOrdinal(string name)
        {
           for (int i = 0; i < m_properties.Count; i++)
           {
              if (string.Compare(m_properties[i].Name, name, false) == 0)
              {
                 return i;
              }
           }

           for (int i = 0; i < m_properties.Count; i++)
           {
              if (string.Compare(m_properties[i].Name, name, true) == 0)
              {
                 return i;
              }
           }

           throw new IndexOutOfRangeException();
        }

        public DataTable GetSchemaTable()
        {
           throw new NotSupportedException();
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
           throw new NotSupportedException();
        }

        public bool IsDBNull(int i)
        {
            // True when the property value was null, because Read stores DBNull in its place.
            return m_currentValues[i] == DBNull.Value;
        }

        public bool NextResult()
        {
           return false;
        }

        /// <summary>
        /// The first call starts the enumeration, resets the count and allocates the buffer. After
        /// the end, the enumerator is kept and the buffer is cleared.
        /// </summary>
        public bool Read()
        {
           if (m_currentEnumeration == null)
           {
              m_currentEnumeration = m_values.GetEnumerator();
              m_readItems = 0;
              m_currentValues = new object[m_properties.Count];
           }

           if (!m_currentEnumeration.MoveNext())
           {
              m_currentValues = null;
              return false;
           }

           for (int i = 0; i < m_currentValues.Length; i++)
           {
              // Values are read per property in descriptor order, and null becomes DBNull.Value as
              // IDataReader consumers expect.
              m_currentValues[i] = m_properties[i].GetValue(m_currentEnumeration.Current) ?? DBNull.Value;
           }

           // For three items, Read returns true three times, leaving the count at 3, and then
           // returns false.
           m_readItems++;
           return true;
        }

        #endregion Methods
    }
}
