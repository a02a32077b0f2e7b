using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Types;

namespace SelsaRen.Common.Formatting.Refactoring.SelectStatement
{
    /// <summary>
    /// Represents comparer for SourceColumn
    /// </summary>
    internal class SourceColumnComparer : IEqualityComparer<SourceColumn>
    {
        private readonly Helpers.MetadataHelper m_source;

        /// <summary>
        /// Instance of SourceColumnComparer
        /// </summary>
        /// <param name="isCaseInsensitive"></param>
        /// <param name="source"></param>
        internal SourceColumnComparer(bool isCaseInsensitive, Helpers.MetadataHelper source)
        {
            IsCaseInsensitive = isCaseInsensitive;
            m_source = source;
        }

        /// <summary>
        /// Gets or sets is column name case insensitive
        /// </summary>
        internal bool IsCaseInsensitive { get; set; }

        /// <summary>
        /// Compare SourceColumn by column name
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public bool Equals(SourceColumn x, SourceColumn y)
        {
            if (x == null)
            {
                throw new ArgumentNullException("x");
            }
            if (y == null)
            {
                throw new ArgumentNullException("y");
            }
            // Case-insensitive objects use ordinal ignore-case; otherwise the metadata source's
            // own string comparison decides.
            if (IsCaseInsensitive)
            {
                return StringComparer.OrdinalIgnoreCase.Equals(x.ColumnName, y.ColumnName);
            }
            return m_source.EqualsString(x.ColumnName, y.ColumnName);
        }

        /// <summary>
        /// Get hash code for SourceColumn
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int GetHashCode(SourceColumn obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            if (IsCaseInsensitive)
            {
                return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.ColumnName);
            }
            return m_source.GetHashCode(obj.ColumnName);
        }
    }

    /// <summary>
    /// Represents object name in data source
    /// </summary>
    internal class SourceColumn
    {
        /// <summary>
        /// Object implemets an IEqualityComparer
        /// </summary>
        private SourceColumnComparer m_source;
        private int? m_hashCode;
        private bool m_hashCaseInsensitive;

        /// <summary>
        /// Gets or sets column name of SourceColumn object
        /// </summary>
        internal string ColumnName { get; set; }

        /// <summary>
        /// Instance of SourceColumn
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="source"></param>
        internal SourceColumn(string columnName, SourceColumnComparer source)
        {
            ColumnName = columnName;
            m_source = source;
        }

        /// <summary>
        /// Instance of SourceColumn
        /// </summary>
        /// <param name="column"></param>
        /// <param name="source"></param>
        internal SourceColumn(ColumnItem column, SourceColumnComparer source)
            : this(column.Name, source)
        {
            m_source = source;
        }

        /// <summary>
        /// Compare objects
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            var sourceColumn = obj as SourceColumn;
            // Throws NullReferenceException if no comparer has been attached yet.
            return sourceColumn != null && m_source.Equals(this, sourceColumn);
        }

        /// <summary>
        /// Gets hash code (hashes column name)
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash is cached and recomputed when the comparer's case rule changes; changing
            // ColumnName afterwards leaves a stale hash.
            if (!m_hashCode.HasValue || m_hashCaseInsensitive != m_source.IsCaseInsensitive)
            {
                m_hashCaseInsensitive = m_source.IsCaseInsensitive;
                m_hashCode = m_source.GetHashCode(this);
            }

            return m_hashCode.Value;
        }

        /// <summary>
        /// Sets column comparer
        /// </summary>
        /// <param name="comparer"></param>
        internal void SetColumnComparer(SourceColumnComparer comparer)
        {
            m_source = comparer;
        }
    }

    /// <summary>
    /// Represents ObjectArray that contains columns
    /// </summary>
    internal class SourceColumnArray
    {
        /// <summary>
        /// Columns are kept unique by name under the shared comparer; order follows insertion.
        /// </summary>
        internal List<SourceColumn> Data { get; } = new List<SourceColumn>();

        private readonly SourceColumnComparer m_source;

        /// <summary>
        /// Instance of SourceColumnArray
        /// </summary>
        /// <param name="source"></param>
        internal SourceColumnArray(Helpers.MetadataHelper source)
        {
            // One comparer is shared by every column added, so switching IsCaseInsensitiveColumns
            // changes how all of them compare.
            m_source = new SourceColumnComparer(false, source);
        }

        /// <summary>
        /// Gets count of columns
        /// </summary>
        internal int Count
        {
            get
            {
                return Data.Count;
            }
        }

        /// <summary>
        /// Gets or sets is ghe columns case insensitive
        /// </summary>
        internal bool IsCaseInsensitiveColumns
        {
            get
            {
                return m_source.IsCaseInsensitive;
            }
            set
            {
                m_source.IsCaseInsensitive = value;
            }
        }

        /// <summary>
        /// Adds single column to the collection
        /// </summary>
        /// <param name="column"></param>
        internal void Add(SourceColumn column)
        {
            // The column takes this collection's comparer before the lookup, so its hash and
            // equality follow this collection's rules.
            column.SetColumnComparer(m_source);
            if (Find(column.ColumnName) == null)
            {
                Data.Add(column);
            }
        }

        /// <summary>
        /// Add range of columns to the collection
        /// </summary>
        /// <param name="sourceColumns"></param>
        internal void AddRange(IEnumerable<SourceColumn> sourceColumns)
        {
            foreach (var column in sourceColumns)
            {
                Add(column);
            }
        }

        /// <summary>
        /// Clear collection of columns
        /// </summary>
        internal void Clear()
        {
            Data.Clear();
        }

        /// <summary>
        /// Find column by column name
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        internal SourceColumn Find(string columnName)
        {
            // The probe column shares the collection comparer; matching compares the cached hash
            // first and then full equality.
            var columnOut = new SourceColumn(columnName, m_source);
            var comparer = new SourceColumnEqualityComparer();
            var hashCode = comparer.GetHashCode(columnOut);
            foreach (var column in Data)
            {
                if (comparer.GetHashCode(column) == hashCode && comparer.Equals(column, columnOut))
                {
                    return column;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes a column from collection
        /// </summary>
        /// <param name="columnName"></param>
        internal void Remove(string columnName)
        {
            var column = Find(columnName);
            if (column != null)
            {
                Data.Remove(column);
            }
        }

        /// <summary>
        /// Comparer that compares columns one by one
        /// </summary>
        internal class SourceColumnEqualityComparer : IEqualityComparer<SourceColumn>
        {
            public bool Equals(SourceColumn x, SourceColumn y)
            {
                if (x == null)
                {
                    throw new ArgumentNullException("x");
                }
                return x.Equals(y);
            }

            public int GetHashCode(SourceColumn obj)
            {
                if (obj == null)
                {
                    throw new ArgumentNullException("obj");
                }
                return obj.GetHashCode();
            }
        }
    }
}
