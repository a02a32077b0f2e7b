// Stand-in for the native backup/log engine of 082/171 (decompiled native code that cannot build): the row, field and log operation types the engine hands its callers. Here they are built from values given to them (the engine, which would read them from a log or backup, is not part of this build).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common;

namespace SelsaRen.Engine
{
	public enum DmlOperationType
	{
		Insert,
		Update,
		Delete,
	}

	public enum TransactionState
	{
		Running,
		Committed,
		Aborted,
	}

	/// <summary>
	/// One operation read from a transaction log.
	/// </summary>
	public interface ILogOperation
	{
		TransactionState TransactionState { get; }

		DateTime? BeginTime { get; }

		string UserName { get; }
	}

	[Serializable]
	public abstract class LogOperation : ILogOperation
	{
		public TransactionState TransactionState { get; set; } = TransactionState.Committed;

		public DateTime? BeginTime { get; set; }

		public string UserName { get; set; }
	}

	public interface IDmlLogOperationVisitor
	{
		object Visit(InsertRowOperation operation);

		object Visit(UpdateRowOperation operation);

		object Visit(DeleteRowOperation operation);
	}

	/// <summary>
	/// An insert, update or delete of one row of a table.
	/// </summary>
	[Serializable]
	public abstract class DmlLogOperation : LogOperation, IVisitable<IDmlLogOperationVisitor, object>
	{
		protected DmlLogOperation(DmlOperationType operationType, ITable table)
		{
			OperationType = operationType;
			Table = table;
		}

		public DmlOperationType OperationType { get; }

		public ITable Table { get; }

		public abstract object Accept(IDmlLogOperationVisitor visitor);
	}

	[Serializable]
	public sealed class InsertRowOperation : DmlLogOperation
	{
		public InsertRowOperation(ITable table, Row row)
			: base(DmlOperationType.Insert, table)
		{
			Row = row;
		}

		/// <summary>
		/// The row inserted; null where the log holds no values for it.
		/// </summary>
		public Row Row { get; }

		public override object Accept(IDmlLogOperationVisitor visitor) => visitor.Visit(this);
	}

	[Serializable]
	public sealed class DeleteRowOperation : DmlLogOperation
	{
		public DeleteRowOperation(ITable table, Row row)
			: base(DmlOperationType.Delete, table)
		{
			Row = row;
		}

		/// <summary>
		/// The row deleted; null where the log holds no values for it.
		/// </summary>
		public Row Row { get; }

		public override object Accept(IDmlLogOperationVisitor visitor) => visitor.Visit(this);
	}

	[Serializable]
	public sealed class UpdateRowOperation : DmlLogOperation
	{
		public UpdateRowOperation(ITable table, Row rowBefore, Row rowAfter)
			: base(DmlOperationType.Update, table)
		{
			RowBefore = rowBefore;
			RowAfter = rowAfter;
		}

		public Row RowBefore { get; }

		public Row RowAfter { get; }

		public override object Accept(IDmlLogOperationVisitor visitor) => visitor.Visit(this);
	}

	/// <summary>
	/// A row of a table: its fields in column order.
	/// </summary>
	[Serializable]
	public sealed class Row : IEnumerable<Field>
	{
		private readonly List<Field> m_fields;

		public Row(ITable table, IEnumerable<Field> fields)
		{
			Table = table;
			m_fields = fields.ToList();
		}

		public ITable Table { get; }

		public bool IsValid => m_fields.All(f => f.IsValid);

		public int Count => m_fields.Count;

		/// <summary>
		/// The fields of the clustered index key.
		/// </summary>
		public Row ClusteredKey => new Row(Table, m_fields.Where(f => f.IsPartOfClusteredIndex));

		/// <summary>
		/// The fields of the primary key.
		/// </summary>
		public Row PrimaryKey => new Row(Table, m_fields.Where(f => f.IsPartOfPrimaryKey));

		public IEnumerator<Field> GetEnumerator() => m_fields.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>
	/// The value of one column in a row.
	/// </summary>
	[Serializable]
	public class Field : IField
	{
		private readonly object m_value;

		public Field(IColumn column, object value)
		{
			Column = column;
			m_value = value is DBNull ? null : value;
		}

		public IColumn Column { get; }

		public bool IsBlob => false;

		public bool IsNull => m_value == null;

		public bool IsPartOfClusteredIndex => Column.IsPartOfClusteredIndex;

		public bool IsPartOfPrimaryKey => Column.IsPartOfPrimaryKey;

		public virtual bool IsValid => true;

		public DatabaseFieldType Type => Column.Type;

		public int ColumnId => Column.Id;

		public string FullTypeDeclaration => Column.FullTypeDeclaration;

		public string Name => Column.Name;

		public string SqlServerTypeDeclaration => Column.FullTypeDeclaration;

		public uint SizeInBytes => (uint)(m_value is byte[] bytes ? bytes.Length : m_value is string text ? text.Length * 2 : 0);

		public object GetValue() => m_value;

		public string GetValueAsSqlString() => m_value == null ? "NULL" : Convert.ToString(m_value, System.Globalization.CultureInfo.InvariantCulture);

		public IAsyncResult BeginGetBinaryStream() => throw new NativeEngineUnavailableException();

		public BinaryStream EndGetBinaryStream(IAsyncResult asyncResult) => throw new NativeEngineUnavailableException();

		public BinaryStream GetBinaryStream() => throw new NativeEngineUnavailableException();

		public void SetBinaryStream(BinaryStream stream) => throw new NativeEngineUnavailableException();

		public object Accept(IFieldVisitor visitor) => visitor.Visit(this);

		public bool Equals(IField other) => other != null && ColumnId == other.ColumnId && Equals(m_value, other.GetValue());

		public int CompareTo(IField other) => Comparer<object>.Default.Compare(m_value, other?.GetValue());

		public int CompareTo(object obj) => CompareTo(obj as IField);

		public override string ToString() => m_value == null ? "NULL" : Convert.ToString(m_value, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The server's properties as the engine read them from a source.
	/// </summary>
	public sealed class SystemProperties
	{
		private static readonly SystemProperties s_instance = new SystemProperties();

		public static SystemProperties Instance() => s_instance;

		/// <summary>
		/// The code page of a collation comes from the engine's collation table.
		/// </summary>
		public int GetCollationCodePage(int collationId)
		{
			throw new NativeEngineUnavailableException();
		}
	}
}

namespace SelsaRen.Common.DdlAuditing.Operations
{
	/// <summary>
	/// A schema change read from a transaction log, by the name of its statement.
	/// </summary>
	[Serializable]
	public class DdlLogOperation : SelsaRen.Engine.LogOperation
	{
		public DdlLogOperation(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}
