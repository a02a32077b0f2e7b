/*
 * Describes the tables, views or merged sources that a parsed query reads from, and the column
 * sets used to decide which source a column reference belongs to. A DataSource loads its metadata
 * object and columns lazily through MetadataHelper the first time ObjRef, Columns or
 * HasRowGuidColumn is read. Alias sources built by FillFromSomeSources skip metadata and keep only
 * the columns copied in. DataSourceArray is a plain list with name-based lookup. Every
 * SourceColumn in a SourceColumnArray shares the array's one SourceColumnComparer, so switching
 * that comparer's case rule changes how all stored names match at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Refactoring.Helpers
{
    internal class DataSource : ObjectName
    {
        /// <summary>
        /// Supplies the string comparison rules and the metadata lookups. Columns and equality
        /// checks depend on it.
        /// </summary>
        private MetadataHelper m_source;
        private int m_statementNumber;
        /// <summary>
        /// Cached result of the metadata lookup. It is valid only once m_fillObjRef is set, and it
        /// may be null.
        /// </summary>
        private ObjectItem m_objRef;
        private long m_level;
        private readonly List<string> m_aliases = new List<string>();
        private SourceColumnArray m_columns;
        /// <summary>
        /// Set to true after the first lookup, whether or not an object was found, so a miss is not
        /// searched again.
        /// </summary>
        private bool m_fillObjRef;
        /// <summary>
        /// Set only when metadata was found and its columns were copied in. After a miss it stays
        /// false.
        /// </summary>
        private bool m_fillColumns;
        /// <summary>
        /// Alias sources take their columns from AddColumn or FillFromSomeSources and never from
        /// metadata.
        /// </summary>
        private bool m_isAliasSource;
        private bool m_hasRowGuidColumn;
        /// <summary>
        /// Stays null unless FillFromSomeSources or Clone assigns it.
        /// </summary>
        private List<DataSource> m_childs;

        internal DataSource(MetadataHelper source)
        {
            Initialize(source);
        }

        internal DataSource(string identifier, bool isAliasSource, MetadataHelper source)
            : base(identifier)
        {
            Initialize(source);
            m_isAliasSource = isAliasSource;
        }

        internal DataSource(Token nameToken, bool isAliasSource, MetadataHelper source)
            : this(nameToken, source)
        {
            m_isAliasSource = isAliasSource;
        }

        /// <summary>
        /// GetObjectName turns the token into name parts, and the ObjectName constructor below
        /// copies them.
        /// </summary>
        internal DataSource(Token nameToken, MetadataHelper source)
            : this(GetObjectName(nameToken), source)
        {
        }

        /// <summary>
        /// Copies all four name parts: name, schema, database and server. The Equals methods
        /// compare these same parts.
        /// </summary>
        internal DataSource(ObjectName name, MetadataHelper source)
        {
            Initialize(source);
            Name = name.Name;
            SchemaName = name.SchemaName;
            DatabaseName = name.DatabaseName;
            ServerName = name.ServerName;
        }

        /// <summary>
        /// Called by every constructor. The column array must share this MetadataHelper so column
        /// matching follows the same string rules.
        /// </summary>
        private void Initialize(MetadataHelper inSource)
        {
            m_source = inSource;
            m_columns = new SourceColumnArray(inSource);
        }

        #region internal properties

        /// <summary>
        /// Loads columns if that has not been done, and it does so even for alias sources. When no
        /// metadata object is found, the result is false.
        /// </summary>
        internal bool HasRowGuidColumn
        {
            get
            {
                if (!m_fillColumns)
                {
                    LoadColumnsFromDataObject();
                }
                return m_hasRowGuidColumn;
            }
        }

        /// <summary>
        /// For a non-alias source, each read retries the load until metadata is found. The ObjRef
        /// lookup itself runs only once.
        /// </summary>
        internal SourceColumnArray Columns
        {
            get
            {
                if (m_isAliasSource || m_fillColumns)
                {
                    return m_columns;
                }

                LoadColumnsFromDataObject();
                return m_columns;
            }
        }

        internal List<string> Aliases
        {
            get
            {
                return m_aliases;
            }
        }

        /// <summary>
        /// Searches with SqlTypes.SynonymObjects on the first read and returns the cached object
        /// afterwards.
        /// </summary>
        internal ObjectItem ObjRef
        {
            get
            {
                if (!m_fillObjRef)
                {
                    m_objRef = FindDataObject();
                }

                return m_objRef;
            }
        }

        internal MetadataHelper Source
        {
            get
            {
                return m_source;
            }
        }

        internal List<DataSource> Childs
        {
            get { return m_childs; }
        }

        internal int StatementNumber
        {
            get { return m_statementNumber; }
            set { m_statementNumber = value; }
        }

        internal bool IsAliasSource
        {
            get { return m_isAliasSource; }
        }

        public long Level { get { return m_level; } set { m_level = value; } }

        #endregion

        #region internal methods

        internal DataSource Clone()
        {
            // Children are copied into a new list but the child objects themselves are shared with
            // the original; columns of an alias source are copied, others reload lazily.
            DataSource obj = new DataSource(base.Clone(), m_source);
            obj.m_isAliasSource = m_isAliasSource;
            if (m_isAliasSource)
            {
                // Copies only the column names into the clone. AddColumn then gives each name a
                // fresh SourceColumn tied to the clone's own comparer.
                foreach (SourceColumn column in m_columns.Data)
                {
                    obj.AddColumn(column.ColumnName);
                }
            }
            obj.Aliases.AddRange(Aliases);
            if (Childs != null)
            {
                obj.m_childs = new List<DataSource>();
                obj.Childs.AddRange(Childs);
            }

            obj.Level = Level;

            obj.StatementNumber = StatementNumber;
            return obj;
        }

        internal void AddAlias(string alias)
        {
            // Duplicates are detected with Source.EqualsString, so whether two aliases count as
            // equal depends on MetadataHelper's string rules.
            if (!HasAlias(alias))
            {
                m_aliases.Add(alias);
            }
        }

        internal bool HasAlias(string alias)
        {
            foreach (string str in m_aliases)
            {
                if (Source.EqualsString(str, alias))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Null or empty names are ignored. The comparer is assigned later by
        /// SourceColumnArray.Add.
        /// </summary>
        internal void AddColumn(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                return;
            }

            SourceColumn column = new SourceColumn(columnName, null);

            AddColumn(column);
        }

        internal void AddColumn(SourceColumn column)
        {
            m_columns.Add(column);
        }

        internal SourceColumn GetColumnByName(string columnName)
        {
            return m_columns.Find(columnName);
        }

        /// <summary>
        /// A column that has a Parent and a non-empty qualifier is rejected when the qualifier
        /// names another source. Otherwise a ROWGUIDCOL or $ROWGUID reference is accepted whenever
        /// this source has a row-guid column. Any other name must be found in Columns, and that
        /// lookup may trigger the lazy metadata load.
        /// </summary>
        internal bool AllowColumn(ParsedColumn column)
        {
            if (column.Parent != null)
            {
                if (!string.IsNullOrEmpty(column.ParentName.Name) && !column.ParentName.Equals(this))
                {
                    return false;
                }
            }

            if (column.IsRowGuidCol && HasRowGuidColumn)
            {
                return true;
            }

            if (Columns.Find(column.ColumnName) != null)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Operators and object method overrides

        public bool Equals(DataSource obj)
        {
            return Equals((ObjectName)obj);
        }

        /// <summary>
        /// Two sources are equal when name, schema, database and server all match under
        /// Source.EqualsString. Aliases, columns and level are ignored. DataSourceArray.Find relies
        /// on this method.
        /// </summary>
        public bool Equals(ObjectName obj)
        {
            if (
                Source.EqualsString(Name, obj.Name) &&
                Source.EqualsString(SchemaName, obj.SchemaName) &&
                Source.EqualsString(DatabaseName, obj.DatabaseName) &&
                Source.EqualsString(ServerName, obj.ServerName))
            {
                return true;
            }
            return false;
        }

        #endregion

        #region interanal methods

        /// <summary>
        /// Turns this source into an alias source that merges the given sources. It keeps them as
        /// children, combines their columns without duplicates, and collects each source's aliases,
        /// or its m_name when it has none. Example: sources named A and B give childName "_A" and
        /// then "_A_B", because each pass appends an underscore and the next name.
        /// </summary>
        internal void FillFromSomeSources(DataSourceArray dataSources)
        {
            // The list is copied, but the child objects are the same instances as in dataSources.
            m_childs = new List<DataSource>(dataSources);
            string childName = String.Empty;

            m_isAliasSource = true;

            foreach (DataSource source in dataSources)
            {
                childName = string.Format(CultureInfo.InvariantCulture, @"{0}_{1}", childName, source.Name);

                foreach (SourceColumn column in source.Columns.Data)
                {
                    // Reading source.Columns may load that child's columns from metadata before
                    // they are copied here.
                    AddColumn(column.ColumnName);
                }
                if (source.Aliases.Count > 0)
                {
                    m_aliases.AddRange(source.Aliases);
                }
                else
                {
                    m_aliases.Add(source.m_name);
                }
            }

            Name = childName;
        }

        private ObjectItem FindDataObject()
        {
            m_fillObjRef = true;
            return Source.FindObject(this, SqlTypes.SynonymObjects);
        }

        /// <summary>
        /// Does nothing when no object is found, which leaves m_fillColumns false. Otherwise it
        /// applies the object's case rule to the shared comparer before adding names, so the
        /// duplicate checks in AddColumn use that rule.
        /// </summary>
        private void LoadColumnsFromDataObject()
        {
            if (ObjRef != null)
            {
                m_columns.IsCaseInsensitiveColumns = m_objRef.IsCaseInsensitiveObject;
                foreach (ColumnItem ci in ObjRef.Columns)
                {
                    AddColumn(ci.Name);
                    if (ci.IsRowGuidCol)
                    {
                        m_hasRowGuidColumn = true;
                    }
                }

                m_fillColumns = true;
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds sources in insertion order. Null entries are skipped by Add, and duplicates are not
    /// checked.
    /// </summary>
    internal class DataSourceArray : IEnumerable<DataSource>
    {
        private readonly List<DataSource> m_data = new List<DataSource>();

        /// <summary>
        /// Linear search that returns the first entry whose four name parts equal dep's, or null.
        /// </summary>
        public DataSource Find(DataSource dep)
        {
            foreach (DataSource ds in this)
            {
                if (ds.Equals(dep))
                {
                    return ds;
                }
            }

            return null;
        }
        /// <summary>
        /// Returns its argument even when that argument is null and nothing was stored.
        /// </summary>
        public DataSource Add(DataSource dep)
        {
            if (dep != null)
            {
                m_data.Add(dep);
            }

            return dep;
        }
        public void Clear()
        {
            m_data.Clear();
        }

        public int Count
        {
            get
            {
                return m_data.Count;
            }
        }

        public void AddRange(IEnumerable<DataSource> dataSources)
        {
            foreach (DataSource ds in dataSources)
            {
                Add(ds);
            }
        }

        public DataSource this[int index]
        {
            get { return m_data[index]; }
            set { m_data[index] = value; }
        }

        public void RemoveAt(int index)
        {
            m_data.RemoveAt(index);
        }

        #region IEnumerable<DataSource> implementation

        public IEnumerator<DataSource> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion

        #region IEnumerable implementation

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<DataSource>)this).GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// Compares column names with OrdinalIgnoreCase when IsCaseInsensitive is set and with
    /// MetadataHelper's rules otherwise. Equals and GetHashCode must follow the same rule, or
    /// hash-based matching in SourceColumnArray.Find breaks.
    /// </summary>
    internal class SourceColumnComparer : IEqualityComparer<SourceColumn>
    {
        private readonly MetadataHelper m_source;
        private bool m_isCaseInsensitive;

        internal SourceColumnComparer(bool isCaseInsensitive, MetadataHelper source)
        {
            IsCaseInsensitive = isCaseInsensitive;
            m_source = source;
        }

        internal bool IsCaseInsensitive { get { return m_isCaseInsensitive; } set { m_isCaseInsensitive = value; } }

        #region IEqualityComparer<SourceColumn> Members

        /// <summary>
        /// Throws on null for either argument rather than treating null as unequal.
        /// </summary>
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
            if (m_isCaseInsensitive)
            {
                return
                StringComparer.OrdinalIgnoreCase.Equals(x.ColumnName, y.ColumnName);
            }
            else
            {
                return m_source.EqualsString(x.ColumnName, y.ColumnName);
            }
        }

        public int GetHashCode(SourceColumn obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            if (m_isCaseInsensitive)
            {
                return
                    StringComparer.OrdinalIgnoreCase.GetHashCode(obj.ColumnName);
            }
            else
            {
                return m_source.GetHashCode(obj.ColumnName);
            }
        }

        #endregion
    }

    internal class SourceColumn
    {
        private string m_columnName;
        private SourceColumnComparer m_source;
        /// <summary>
        /// The hash is cached on first use and recomputed when the comparer's case rule changes;
        /// changing ColumnName afterwards does not refresh it.
        /// </summary>
        private int? m_hashCode;
        private bool m_hashCaseInsensitive;

        internal SourceColumn(SourceColumnComparer source)
        {
            m_source = source;
        }

        internal SourceColumn(string columnName, SourceColumnComparer source)
        {
            m_columnName = columnName;
            m_source = source;
        }

        internal SourceColumn(ColumnItem column, SourceColumnComparer source)
            : this(column.Name, source)
        {
            m_source = source;
        }

        internal string ColumnName { get { return m_columnName; } set { m_columnName = value; } }

        #region object method overrides

        /// <summary>
        /// Returns false for non-SourceColumn arguments. Otherwise it delegates to this column's
        /// comparer.
        /// </summary>
        public override bool Equals(object obj)
        {
            SourceColumn column = obj as SourceColumn;
            return column != null && m_source.Equals(this, column);
        }

        public override int GetHashCode()
        {
            if (m_hashCode == null || m_hashCaseInsensitive != m_source.IsCaseInsensitive)
            {
                m_hashCaseInsensitive = m_source.IsCaseInsensitive;
                m_hashCode = m_source.GetHashCode(this);
            }

            return m_hashCode.Value;
        }
        #endregion

        /// <summary>
        /// SourceColumnArray.Add calls this so all stored columns share the array's comparer.
        /// </summary>
        internal void SetColumnComparer(SourceColumnComparer comparer)
        {
            m_source = comparer;
        }
    }

    internal class SourceColumnArray
    {
        private readonly SourceColumnComparer m_source;

        private readonly List<SourceColumn> m_columns = new List<SourceColumn>();

        internal SourceColumnArray(MetadataHelper source)
        {
            m_source = new SourceColumnComparer(false, source);
        }

        /// <summary>
        /// Takes over the column's comparer first, so that the column's own hash and equality
        /// follow the array's rule. A name already present is silently dropped.
        /// </summary>
        internal void Add(SourceColumn column)
        {
            column.SetColumnComparer(m_source);

            if (Find(column.ColumnName) == null)
            {
                m_columns.Add(column);
            }
        }

        internal void AddRange(IEnumerable<SourceColumn> sourceColumns)
        {
            foreach (SourceColumn column in sourceColumns)
            {
                Add(column);
            }
        }

        /// <summary>
        /// Builds a probe column with the array's comparer. It then scans linearly, checks the
        /// cheap hash match before Equals, and returns the first stored column whose name matches.
        /// </summary>
        internal SourceColumn Find(string columnName)
        {
            SourceColumn sc = new SourceColumn(columnName, m_source);
            SourceColumnEqualityComparer keyComparer = new SourceColumnEqualityComparer();

            int hashCode = keyComparer.GetHashCode(sc);
            foreach (SourceColumn column in m_columns)
            {
                if (keyComparer.GetHashCode(column) == hashCode &&
                    keyComparer.Equals(column, sc))
                {
                    return column;
                }
            }
            return null;
        }

        internal void Clear()
        {
            m_columns.Clear();
        }

        internal List<SourceColumn> Data { get { return m_columns; } }

        internal int Count { get { return m_columns.Count; } }

        /// <summary>
        /// Changes the single comparer that every stored column references. Later lookups therefore
        /// apply the new case rule to all existing entries.
        /// </summary>
        internal bool IsCaseInsensitiveColumns { set { m_source.IsCaseInsensitive = value; } }

        #region SourceColumnEqualityComparer class

        /// <summary>
        /// Forwards to SourceColumn.Equals and GetHashCode, which in turn use each column's own
        /// comparer.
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

        #endregion
    }
}
