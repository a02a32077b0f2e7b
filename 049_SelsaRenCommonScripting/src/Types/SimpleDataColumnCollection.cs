using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Common.Scripting.Properties;
namespace SelsaRen.Common.Scripting.Types
{
    /// <summary>
    /// Collection of <see cref="SimpleDataColumn"/>
    /// </summary>
    /// <remarks>
    /// This object implemented without inheritance from DataColumnCollection for prevent problem with DataSets
    /// </remarks>
    public class SimpleDataColumnCollection : IEnumerable<SimpleDataColumn>
    {
        #region fields
        readonly SimpleDataTable owner;
        readonly List<SimpleDataColumn> columns = new List<SimpleDataColumn>();
        /// <summary>
        /// Maps a column name to its position in columns; every change to the list must rebuild or
        /// adjust this map so both stay aligned. Lookups are case-sensitive, since the dictionary
        /// uses the default comparer.
        /// </summary>
        readonly Dictionary<string, int> indexByName = new Dictionary<string, int>();
        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleDataColumnCollection"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public SimpleDataColumnCollection(SimpleDataTable owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// A type name that Type.GetType cannot resolve gives null, which is passed to
        /// TypeHelper.GetColumnType as is.
        /// </summary>
        public SimpleDataColumnCollection(SimpleDataTable owner, IEnumerable<MetadataColumn> columns)
            : this(owner)
        {
            foreach (var source in columns)
            {
                this.Add(new SimpleDataColumn(source.Name, TypeHelper.GetColumnType(Type.GetType(source.TypeName))));
            }
        }
        #endregion

        #region Implementation of IEnumerable
        IEnumerator<SimpleDataColumn> IEnumerable<SimpleDataColumn>.GetEnumerator()
        {
            return columns.GetEnumerator();
        }
        #endregion

        #region Implementation of IEnumerable
        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public IEnumerator GetEnumerator()
        {
            return columns.GetEnumerator();
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get { return columns.Count; }
        }
        #endregion

        #region internal methods
        /// <summary>
        /// Determines whether [contains] [the specified column name].
        /// </summary>
        /// <param name="columnName">Column name.</param>
        /// <returns>
        /// 	<c>true</c> if [contains] [the specified column name]; otherwise, <c>false</c>.
        /// </returns>
        internal bool Contains(string columnName)
        {
            return GetColumnIndexByName(columnName) >= 0;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Adds the specified column.
        /// </summary>
        /// <param name="column">The column.</param>
        public void Add(SimpleDataColumn column)
        {
            // Names must be unique; a duplicate raises DuplicateNameException before anything is
            // changed. A null name throws from the dictionary lookup.
            if (Contains(column.Name))
            {
                throw new DuplicateNameException(
                    string.Format(Resources.COLUMNALREADYEXISTS,
                                  column.Name));
            }
            // The column list is frozen once the table holds rows, because existing rows hold
            // arrays sized to the old column count. A collection without an owner table skips this
            // check.
            if (owner != null && owner.Rows.Count > 0)
            {
                throw new NotSupportedException(Resources.CANTMODIFYCOLUMNLIST);
            }
            column.Owner = owner;
            columns.Add(column);
            // The new column is last, so its index is Count - 1, e.g. the third column added gets
            // index 2.
            indexByName.Add(column.Name, columns.Count - 1);
        }

        /// <summary>
        /// Adds the range.
        /// </summary>
        /// <param name="columns">The columns.</param>
        public void AddRange(IEnumerable<SimpleDataColumn> columns)
        {
            foreach (SimpleDataColumn column in columns)
            {
                Add(column);
            }
        }

        /// <summary>
        /// Removes the specified removing column.
        /// </summary>
        /// <param name="removingColumn">The removing column.</param>
        public void Remove(SimpleDataColumn removingColumn)
        {
            if (columns.Contains(removingColumn))
            {
                // Unlike Add, this dereferences owner without a null check, so the collection must
                // belong to a table.
                if (owner.Rows.Count > 0)
                {
                    throw new NotSupportedException(Resources.CANTMODIFYCOLUMNLIST);
                }
                columns.Remove(removingColumn);
                indexByName.Remove(removingColumn.Name);
                // Removing shifts later columns down by one, so every remaining name is remapped;
                // e.g. removing index 1 of [A,B,C] leaves C at 1.
                for (int i = 0; i < columns.Count; i++)
                {
                    indexByName[columns[i].Name] = i;
                }
            }
        }

        public void Remove(string columnName)
        {
            SimpleDataColumn column = GetColumnByName(columnName);
            if (column != null)
            {
                Remove(column);
            }
        }

        /// <summary>
        /// Renames the column.
        /// </summary>
        /// <param name="name">Actual colmn name.</param>
        /// <param name="newName">New column name.</param>
        /// <exception cref="ArgumentException"></exception>
        public void RenameColumn(string name, string newName)
        {
            // An unknown name is ignored silently. Renaming to a name already in use throws
            // ArgumentException from the dictionary, after the old entry has been removed.
            SimpleDataColumn column = GetColumnByName(name);
            if (column != null)
            {
                int index = -1;
                indexByName.TryGetValue(name, out index);
                indexByName.Remove(name);
                // The column keeps its position; only the name key changes.
                indexByName.Add(newName, index);
                column.Name = newName;
            }
        }
        #endregion

        #region col

		/// <summary>
        /// Gets the column index by name.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        public int GetColumnIndexByName(string columnName)
        {
            int result;
            // Returns -1 for an unknown name; a null name throws ArgumentNullException.
            if (indexByName.TryGetValue(columnName, out result))
            {
                return result;
            }
            return -1;
        }

        /// <summary>
        /// Gets the column by name.
        /// </summary>
        /// <param name="columnName">Name name of the column.</param>
        /// <returns></returns>
        public SimpleDataColumn GetColumnByName(string columnName)
        {
            int index = GetColumnIndexByName(columnName);
            if (index >= 0)
            {
                return columns[index];
            }
            return null;
        }

        /// <summary>
        /// Gets the <see cref="SimpleDataColumn"/> of the specified column name.
        /// </summary>
        public SimpleDataColumn this[string columnName]
        {
            get
            {
                // An empty collection returns null without consulting the index.
                if (columns.Count == 0)
                {
                    return null;
                }
                return GetColumnByName(columnName);
            }
        }

        /// <summary>
        /// Gets the <see cref="SimpleDataColumn"/> at the specified index.
        /// </summary>
        public SimpleDataColumn this[int index]
        {
            get
            {
                // Unlike the name indexer, an index out of range throws.
                return columns[index];
            }
        }
        #endregion
    }
}
