/*
 * Keeps column names without duplicates, under a name-equality rule that switches between ordinal
 * ignore-case and the comparison supplied by a MetadataHelper. Each SourceColumn delegates Equals
 * and GetHashCode to a SourceColumnComparer; SourceColumnArray owns one comparer, hands it to
 * every column it adds and uses it to reject names already present. Because that comparer is
 * shared and mutable, setting IsCaseInsensitiveColumns changes equality for every column in the
 * array at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using ColumnItem = SelsaRen.Common.Formatting.Refactoring.Types.ColumnItem;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns
{
	class SourceColumn
	{
		#region Private fields

		/// <summary>
		/// The hash is cached at first use and recomputed when the comparer's case mode changes;
		/// SetColumnComparer does not reset it otherwise.
		/// </summary>
		private int? m_hashCode;
		/// <summary>
		/// Case mode in force when m_hashCode was computed.
		/// </summary>
		private bool m_hashCaseInsensitive;
		private SourceColumnComparer m_source;

		#endregion

		#region Ctors

		internal SourceColumn(string columnName, SourceColumnComparer source)
		{
			ColumnName = columnName;
			m_source = source;
		}

		internal SourceColumn(ColumnItem column, SourceColumnComparer source) : this(column.Name, source)
		{
			m_source = source;
		}

		/// <summary>
		/// Only this constructor keeps the parsed column, so ScriptColumn is null for columns built
		/// from a name or a ColumnItem.
		/// </summary>
		internal SourceColumn(ParsedColumn column, SourceColumnComparer source) : this(column.ColumnName, source)
		{
			ScriptColumn = column;
		}
		#endregion

		#region Internal members

		internal string ColumnName { get; }
		internal ParsedColumn ScriptColumn { get; }

		public override bool Equals(object obj)
		{
			var other = obj as SourceColumn;
			// Uses this column's comparer, so when two columns hold different comparers the result
			// depends on which one is asked.
			return other != null && m_source.Equals(this, other);
		}

		public override int GetHashCode()
		{
			if (!m_hashCode.HasValue || m_hashCaseInsensitive != m_source.IsCaseInsensitive)
			{
				m_hashCaseInsensitive = m_source.IsCaseInsensitive;
				m_hashCode = m_source.GetHashCode(this);
			}
			return m_hashCode.Value;
		}

		internal void SetColumnComparer(SourceColumnComparer comparer)
		{
			m_source = comparer;
		}

		#endregion
	}

	class SourceColumnArray : IEnumerable<SourceColumn>
	{
		#region Private fields

		private readonly SourceColumnComparer m_source;

		#endregion

		#region Ctors

		internal SourceColumnArray(MetadataHelper source)
		{
			// Starts case-sensitive, using the helper's comparison; every column added later
			// shares this one comparer.
			m_source = new SourceColumnComparer(false, source);
		}

		#endregion

		#region Internal members

		internal List<SourceColumn> Data { get; } = new List<SourceColumn>();

		internal int Count
		{
			get { return Data.Count; }
		}

		#endregion

		#region Internal fields

		/// <summary>
		/// Flips the shared comparer; stored columns are not rechecked, so two names that were
		/// distinct under the old rule both remain if they become equal under the new one.
		/// </summary>
		internal bool IsCaseInsensitiveColumns
		{
			set { m_source.IsCaseInsensitive = value; }
		}

		#endregion

		#region IEnumerable<ColumnItem> Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public IEnumerator<SourceColumn> GetEnumerator()
		{
			return Data.GetEnumerator();
		}

		#endregion

		#region Internal methods

		internal void Add(SourceColumn column)
		{
			// The comparer is replaced before the lookup, so the column compares under this
			// array's rule and keeps that comparer even when rejected as a duplicate.
			column.SetColumnComparer(m_source);
			if (Find(column.ColumnName) == null)
			{
				Data.Add(column);
			}
		}

		internal void AddRange(IEnumerable<SourceColumn> sourceColumns)
		{
			foreach (SourceColumn item in sourceColumns)
			{
				Add(item);
			}
		}

		internal void Clear()
		{
			Data.Clear();
		}

		/// <summary>
		/// Linear scan that checks the cached hash first and calls Equals only on a hash match;
		/// returns the first stored column with an equal name, or null.
		/// </summary>
		internal SourceColumn Find(string columnName)
		{
			var col = new SourceColumn(columnName, m_source);
			var hashComp = new SourceColumnEqualityComparer();
			int hash = hashComp.GetHashCode(col);
			foreach (var c in Data)
			{
				if (hashComp.GetHashCode(c) == hash && hashComp.Equals(c, col))
				{
					return c;
				}
			}
			return null;
		}

		#endregion

		/// <summary>
		/// Wraps SourceColumn's own Equals and GetHashCode, adding ArgumentNullException for null
		/// arguments.
		/// </summary>
		internal class SourceColumnEqualityComparer : IEqualityComparer<SourceColumn>
		{
			#region Public methods

			public bool Equals(SourceColumn x, SourceColumn y)
			{
				if (x == null)
					throw new ArgumentNullException("x");
				if (y == null)
					throw new ArgumentNullException("y");
				return x.Equals(y);
			}

			public int GetHashCode(SourceColumn obj)
			{
				if (obj == null)
					throw new ArgumentNullException("obj");
				return obj.GetHashCode();
			}

			#endregion
		} 
	}

	class SourceColumnComparer : IEqualityComparer<SourceColumn>
	{
		#region Private field

		private readonly MetadataHelper m_source;
		private bool m_isCaseInsensitive;

		#endregion

		#region Ctors

		internal SourceColumnComparer(bool isCaseInsensitive, MetadataHelper source)
		{
			IsCaseInsensitive = isCaseInsensitive;
			m_source = source;
		}

		#endregion

		#region Internal properties

		internal bool IsCaseInsensitive
		{
			get { return m_isCaseInsensitive; }
			set { m_isCaseInsensitive = value; }
		}

		#endregion

		#region IEqualityComparer<ColumnItem> Members

		public bool Equals(SourceColumn x, SourceColumn y)
		{
			if (x == null)
				throw new ArgumentNullException("x");
			if (y == null)
				throw new ArgumentNullException("y");
			// Ignore-case mode uses ordinal ignore-case; otherwise equality and hashing come from
			// the MetadataHelper, and GetHashCode below follows the same switch.
			return m_isCaseInsensitive ? StringComparer.OrdinalIgnoreCase.Equals(x.ColumnName, y.ColumnName) : m_source.EqualsString(x.ColumnName, y.ColumnName);
		}

		public int GetHashCode(SourceColumn obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			return m_isCaseInsensitive ? StringComparer.OrdinalIgnoreCase.GetHashCode(obj.ColumnName) : m_source.GetHashCode(obj.ColumnName);
		}

		#endregion
	}
}
