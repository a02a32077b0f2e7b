// A forward-only data reader over a list of objects (one field per public instance property), which SqlDataContext.WriteData hands to SqlBulkCopy.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace SelsaRen.SourceControlTool
{
    internal class ObjectDataReader<T> : IDataReader
    {
        private readonly IEnumerator<T> m_items;
        private readonly PropertyInfo[] m_properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
        private bool m_closed;

        public ObjectDataReader(IEnumerable<T> items)
        {
            m_items = items.GetEnumerator();
        }

        public int FieldCount => m_properties.Length;

        public bool Read() => m_items.MoveNext();

        public object GetValue(int i) => m_properties[i].GetValue(m_items.Current) ?? DBNull.Value;

        public string GetName(int i) => m_properties[i].Name;

        public int GetOrdinal(string name) => Array.FindIndex(m_properties, p => p.Name == name);

        public Type GetFieldType(int i) => m_properties[i].PropertyType;

        public int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
            {
                values[i] = GetValue(i);
            }
            return count;
        }

        public bool IsDBNull(int i) => GetValue(i) == DBNull.Value;

        public object this[int i] => GetValue(i);

        public object this[string name] => GetValue(GetOrdinal(name));

        public string GetDataTypeName(int i) => GetFieldType(i).Name;

        public bool GetBoolean(int i) => (bool)GetValue(i);

        public byte GetByte(int i) => (byte)GetValue(i);

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) => throw new NotSupportedException();

        public char GetChar(int i) => (char)GetValue(i);

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) => throw new NotSupportedException();

        public IDataReader GetData(int i) => throw new NotSupportedException();

        public DateTime GetDateTime(int i) => (DateTime)GetValue(i);

        public decimal GetDecimal(int i) => (decimal)GetValue(i);

        public double GetDouble(int i) => (double)GetValue(i);

        public float GetFloat(int i) => (float)GetValue(i);

        public Guid GetGuid(int i) => (Guid)GetValue(i);

        public short GetInt16(int i) => (short)GetValue(i);

        public int GetInt32(int i) => (int)GetValue(i);

        public long GetInt64(int i) => (long)GetValue(i);

        public string GetString(int i) => (string)GetValue(i);

        public int Depth => 0;

        public bool IsClosed => m_closed;

        public int RecordsAffected => -1;

        public DataTable GetSchemaTable() => null;

        public bool NextResult() => false;

        public void Close() => m_closed = true;

        public void Dispose() => Close();
    }
}
