using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using SelsaRen.Engine;

namespace OfflineMetadata.Tests
{
	// An offline data source held in memory, handed to the metadata layer through the engine
	// interfaces as the program hands it a database read from a backup.
	internal sealed class MemoryDataSource : IOfflineDataSource
	{
		private readonly List<ITable> m_tables = new List<ITable>();
		private readonly Dictionary<ITable, List<object[]>> m_rows = new Dictionary<ITable, List<object[]>>();

		public MemoryTable AddTable(string schema, string name, params (string Name, DatabaseFieldType Type)[] columns)
		{
			var table = new MemoryTable(m_tables.Count + 1, schema, name, columns);
			m_tables.Add(table);
			m_rows[table] = new List<object[]>();
			return table;
		}

		public void AddRow(ITable table, params object[] values) => m_rows[table].Add(values);

		public ITableDataReader GetTableReader(ITable table) => new MemoryReader((MemoryTable)table, m_rows[table]);
		public ulong GetTableRowCount(ITable table) => (ulong)m_rows[table].Count;
		public int Collation => 0;
		public DateTime DateCreated => new DateTime(2020, 1, 1);
		public Guid FamilyGuid => Guid.Empty;
		public short Id => 5;
		public string Name => "Sales";
		public ISystemProperties SystemProperties => null;
		public ReadOnlyCollection<ITable> TablesCollection => m_tables.AsReadOnly();
		public SqlServerVersion Version { get; set; } = SqlServerVersion.Sql2008;
		public void Dispose() { }
	}

	internal sealed class MemoryColumn : IColumn
	{
		public MemoryColumn(int tableId, int id, string name, DatabaseFieldType type, bool isKey = false) { TableOwnerId = tableId; Id = id; Name = name; Type = type; IsPartOfPrimaryKey = isKey; }
		public int TableOwnerId { get; }
		public int Id { get; }
		public string Name { get; }
		public string FullTypeDeclaration => Type.ToString();
		public DatabaseFieldType Type { get; }
		public int TypeId => (int)Type;
		public int UserTypeId => (int)Type;
		public int Length => 0;
		public int MinLength => 0;
		public int Precision => 0;
		public int Scale => 0;
		public int CollationId => 0;
		public string CollationName => null;
		public bool IsPartOfPrimaryKey { get; }
		public bool IsPartOfClusteredIndex => IsPartOfPrimaryKey;
		public bool IsFileStream => false;
		public bool IsComputed => false;
	}

	internal sealed class MemoryTable : ITable
	{
		private readonly Dictionary<int, IColumn> m_columns = new Dictionary<int, IColumn>();

		public MemoryTable(int id, string schema, string name, (string Name, DatabaseFieldType Type)[] columns)
		{
			Id = id; SchemaName = schema; Name = name;
			for (int i = 0; i < columns.Length; i++)
				m_columns.Add(i + 1, new MemoryColumn(id, i + 1, columns[i].Name, columns[i].Type));
		}

		public Dictionary<int, IColumn>.ValueCollection Columns => m_columns.Values;
		public Dictionary<int, IColumn>.KeyCollection ColumnIds => m_columns.Keys;
		public string FullName => SchemaName + "." + Name;
		public bool HasClusteredIndex => false;
		public bool HasIdentityColumn => false;
		public bool HasPrimaryKey => false;
		public int Id { get; }
		public bool IsKnown => true;
		public bool IsSystemTable => SchemaName == "sys";
		public string Name { get; }
		public string SchemaName { get; }
		public IColumn this[int columnId] => m_columns[columnId];
	}

	internal sealed class MemoryField : IField
	{
		private readonly object m_value;
		public MemoryField(IColumn column, object value) { Column = column; m_value = value; }
		public bool IsBlob => false;
		public bool IsNull => m_value == null;
		public bool IsPartOfClusteredIndex => false;
		public bool IsPartOfPrimaryKey => false;
		public bool IsValid => true;
		public DatabaseFieldType Type => Column.Type;
		public IColumn Column { get; }
		public int ColumnId => Column.Id;
		public string FullTypeDeclaration => Column.FullTypeDeclaration;
		public string Name => Column.Name;
		public string SqlServerTypeDeclaration => Column.FullTypeDeclaration;
		public uint SizeInBytes => 0;
		public IAsyncResult BeginGetBinaryStream() => throw new NotSupportedException();
		public BinaryStream EndGetBinaryStream(IAsyncResult asyncResult) => throw new NotSupportedException();
		public BinaryStream GetBinaryStream() => throw new NotSupportedException();
		public object GetValue() => m_value ?? DBNull.Value;
		public string GetValueAsSqlString() => Convert.ToString(m_value);
		public void SetBinaryStream(BinaryStream stream) => throw new NotSupportedException();
		public object Accept(IFieldVisitor visitor) => throw new NotSupportedException();
		public int CompareTo(object obj) => throw new NotSupportedException();
		public int CompareTo(IField other) => throw new NotSupportedException();
		public bool Equals(IField other) => ReferenceEquals(this, other);
	}

	internal sealed class MemoryRow : IRow
	{
		private readonly SortedDictionary<int, IField> m_fields = new SortedDictionary<int, IField>();
		public MemoryRow(MemoryTable table, object[] values)
		{
			Table = table;
			foreach (var column in table.Columns)
				m_fields.Add(column.Id, new MemoryField(column, values[column.Id - 1]));
		}
		public SortedDictionary<int, IField>.KeyCollection ColumnIds => m_fields.Keys;
		public SortedDictionary<int, IField>.ValueCollection Fields => m_fields.Values;
		public int Count => m_fields.Count;
		public bool IsValid => true;
		public IField this[int columnId] => m_fields[columnId];
		public IField this[string columnName] => m_fields.Values.First(f => f.Name == columnName);
		public ushort SlotId => 0;
		public ITable Table { get; }
		public IEnumerator<IField> GetEnumerator() => m_fields.Values.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	internal sealed class MemoryReader : ITableDataReader
	{
		private readonly MemoryTable m_table;
		private readonly List<object[]> m_rows;
		private int m_index = -1;
		public MemoryReader(MemoryTable table, List<object[]> rows) { m_table = table; m_rows = rows; }
		public IRow CurrentRow => new MemoryRow(m_table, m_rows[m_index]);
		public bool Read() => ++m_index < m_rows.Count;
		public void Dispose() { IsClosed = true; }
		public void Close() { IsClosed = true; }
		public bool IsClosed { get; private set; }
		public int Depth => 0;
		public int RecordsAffected => -1;
		public bool NextResult() => false;
		public DataTable GetSchemaTable() => throw new NotSupportedException();
		public int FieldCount => m_table.Columns.Count;
		public object this[int i] => GetValue(i);
		public object this[string name] => GetValue(GetOrdinal(name));
		public string GetName(int i) => m_table[i + 1].Name;
		public int GetOrdinal(string name) => m_table.Columns.First(c => c.Name == name).Id - 1;
		public object GetValue(int i) => m_rows[m_index][i] ?? DBNull.Value;
		public bool IsDBNull(int i) => m_rows[m_index][i] == null;
		public int GetValues(object[] values) { int n = Math.Min(values.Length, FieldCount); for (int i = 0; i < n; i++) values[i] = GetValue(i); return n; }
		public string GetDataTypeName(int i) => m_table[i + 1].Type.ToString();
		public Type GetFieldType(int i) => typeof(object);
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
	}
}
