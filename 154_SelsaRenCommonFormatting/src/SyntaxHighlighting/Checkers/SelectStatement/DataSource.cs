/*
 * Models a table-like source named in a SELECT (a table, a table variable, or a combined alias
 * source) and the set of column names it offers, so that a parsed column can be checked against
 * it. DataSource looks up its metadata object through MetadataHelper only when ObjRef, Columns or
 * HasRowGuidColumn is first read, and keeps the result behind flags that the Source setter clears.
 * SourceColumnArray keeps columns unique by name with one SourceColumnComparer that it shares with
 * every column it holds, so switching its case rule changes how all of them compare and hash.
 * DataSourceArray is a plain ordered list that skips nulls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
    /// <summary>
    /// A source is either backed by a metadata object, whose columns load lazily, or is an alias
    /// source, whose columns come only from AddColumn or FillFromSomeSources and are never loaded
    /// from metadata by the Columns getter.
    /// </summary>
    internal class DataSource : ObjectName
    {
        #region Fields

        /// <summary>
        /// Set only by the token constructors; it stays null for sources built from a string or by
        /// the unnamed constructor.
        /// </summary>
        private Token m_objectName;
        private MetadataHelper m_source;
        private ObjectItem m_objRef;
        private List<string> m_aliases = new List<string>();
        private long m_level;
        private SourceColumnArray m_columns;
        /// <summary>
        /// True once a lookup has run, even if it found nothing, so a missing object is not
        /// searched for again until Source changes.
        /// </summary>
        private bool m_fillObjRef = false;
        /// <summary>
        /// Set only after columns were loaded from a found object; when no object exists it stays
        /// false, so every read of Columns tries the load again.
        /// </summary>
        private bool m_fillColumns = false;
        private bool m_isAliasSource = false;
        private bool m_hasRowGuidColumn = false;

        #endregion

        #region .Ctor 

        /// <summary>
        /// Builds an unnamed source; ParsedColumn uses it as the container that FillFromSomeSources
        /// turns into a combined alias source.
        /// </summary>
        internal DataSource(MetadataHelper source)
        {
            Initialize(source);
        }

        internal DataSource(string identifier, MetadataHelper source)
            : base(identifier)
        {
            Initialize(source);
        }

        internal DataSource(string identifier, bool isAliasSource, MetadataHelper source)
            : base (identifier)
        {
            Initialize(source);
            m_isAliasSource = isAliasSource;
        }

        internal DataSource(Token nameToken, bool isAliasSource, MetadataHelper source)
            :this(nameToken, source)
        {
            m_isAliasSource = isAliasSource;
        }

        /// <summary>
        /// GetObjectName splits the token into name parts, the private constructor copies them, and
        /// then the token itself is kept for NameToken.
        /// </summary>
        internal DataSource(Token nameToken, MetadataHelper source)
            :this(GetObjectName(nameToken), source)
        {
            m_objectName = nameToken;
        }

        /// <summary>
        /// Only the name, schema, database and server strings are copied, so the given ObjectName
        /// is not referenced afterwards.
        /// </summary>
        private DataSource(ObjectName name, MetadataHelper source)
        {
            Initialize(source);
            
            this.Name = name.Name;
            this.SchemaName = name.SchemaName;
            this.DatabaseName = name.DatabaseName;
            this.ServerName = name.ServerName;
        }

        #endregion

        #region Properties        

        /// <summary>
        /// Loads columns when no load has succeeded yet, because m_hasRowGuidColumn is set only
        /// while loading; unlike Columns, it does not skip this for an alias source.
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
        /// An alias source returns its set as it is, even when empty; any other source first loads
        /// from metadata when not yet loaded.
        /// </summary>
        internal SourceColumnArray Columns
        {
            get
            {
                if (IsAliasSource || m_fillColumns)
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
        /// The first read runs FindDataObject and caches its result, null included.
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

            // Assigning a different helper clears both flags so the object and columns are looked
            // up again against it; columns already held stay, and reloaded names equal to them are
            // skipped by SourceColumnArray.Add.
            set
            {
                if (m_source != value)
                {
                    m_source = value;
                    m_fillObjRef = false;
                    m_fillColumns = false;
                }
            }
        }

        internal bool IsAliasSource
        {
            get
            {
                return m_isAliasSource;
            }
        }

        internal Token NameToken
        {
            get
            {
                return m_objectName;
            }
        }

        internal long Level
        {
            get
            {
                return m_level;
            }
            set
            {
                m_level = value;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Routes through the ObjectName overload, so two sources with equal names are equal
        /// whatever their aliases, columns or level.
        /// </summary>
        public bool Equals(DataSource obj)
        {
            return this.Equals(obj as ObjectName);
        }

        /// <summary>
        /// All four name parts must match under this source's helper EqualsString; the first
        /// mismatch returns false.
        /// </summary>
        public bool Equals(ObjectName obj)
        {
            if(Source.EqualsString(this.Name, obj.Name) &&
                Source.EqualsString(this.SchemaName, obj.SchemaName) &&
                Source.EqualsString(this.DatabaseName, obj.DatabaseName) &&
                Source.EqualsString(this.ServerName, obj.ServerName))
            {
                return true;
            }
            
            return false;
        }

        public DataSource Clone()
        {
            // The clone copies the alias list, and the columns of an alias source, but not cached
            // lookups; it keeps the same token and metadata source, so other columns are loaded
            // again on demand.
            DataSource clone = new DataSource(this as ObjectName, this.m_source)
            {
                m_objectName = this.m_objectName,
                m_aliases = new List<string>(this.m_aliases),
                m_level = this.m_level,
                m_isAliasSource = this.m_isAliasSource
            };

            if (this.m_isAliasSource)
            {
                // The case rule is copied before the columns so that the duplicate check during
                // the copy uses the original's rule.
                clone.m_columns.IsCaseInsensitiveColumns = this.m_columns.IsCaseInsensitiveColumns;
                foreach (SourceColumn column in this.m_columns.Data)
                {
                    clone.AddColumn(column.ColumnName);
                }
            }

            return clone;
        }

        /// <summary>
        /// The alias is skipped when an equal one under the helper's EqualsString is already in the
        /// list.
        /// </summary>
        internal void AddAlias(string alias)
        {
            if (!HasAlias(alias))
            {
                m_aliases.Add(alias);
            }
        }

        internal bool HasAlias(string alias)
        {
            foreach(string item in m_aliases)
            {
                if (Source.EqualsString(item, alias))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Null or empty names are ignored; the column is created without a comparer because
        /// SourceColumnArray.Add binds it to the array's comparer.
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

        /// <summary>
        /// Three steps decide: a column qualified by a non-empty parent name that is not equal to
        /// this source is refused; a ROWGUIDCOL reference is accepted when the source has a
        /// row-guid column; otherwise the column name must be found in Columns. Reading
        /// HasRowGuidColumn or Columns here can trigger the metadata lookup.
        /// </summary>
        internal bool AllowColumn(ParsedColumn column)
        {
            if (column.Parent != null &&
                !string.IsNullOrEmpty(column.ParentName.Name) &&
                !(column.ParentName.Equals((object)this)))
            {
                return false;
            }

            if (column.IsRowGuidCol && this.HasRowGuidColumn)
            {
                return true;
            }

            if (Columns.Find(column.ColumnName) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Marks this as an alias source and merges the given sources into it. The name starts
        /// empty and gains "_" plus each name, so sources A and B give "_A_B". Columns are merged
        /// with name duplicates dropped, and each source adds its aliases, or its own name when it
        /// has none. Everything is appended, so a second call adds to the first.
        /// </summary>
        internal void FillFromSomeSources(DataSourceArray datasources)
        {
            string name = string.Empty;

            m_isAliasSource = true;
            foreach (DataSource item in datasources)
            {
                name = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", name, item.Name);
                // Reading item.Columns may load that source's metadata, and SourceColumnArray.Add
                // rebinds each merged column object to this source's comparer.
                m_columns.AddRange(item.Columns.Data);
                if (item.Aliases.Count > 0)
                {
                    m_aliases.AddRange(item.Aliases);
                }
                else
                {
                    m_aliases.Add(item.m_name);
                }
            }

            this.Name = name;            
        }

        /// <summary>
        /// Checks whether this name equals one of ds's aliases, then whether ds's name equals one
        /// of this source's aliases; alias receives the matched alias and dsName the source whose
        /// name matched. Example: this source named Orders and ds aliased Orders give alias
        /// "Orders" and dsName this.
        /// </summary>
        internal bool EqualByNameAndAlias(DataSource ds, out string alias, out ObjectName dsName)
        {
            alias = string.Empty;
            dsName = null;

            if(ds == null)
            {
                return false;
            }

            foreach (string item in ds.Aliases)
            {
                if (Source.EqualsString(this.Name, item))
                {
                    alias = item;
                    dsName = this;
                    return true;
                }
            }
            foreach (string item in m_aliases)
            {
                if (Source.EqualsString(ds.Name, item))
                {
                    alias = item;
                    dsName = ds;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when the two alias lists share an entry; the alias reported is the first one, in
        /// this source's order, that has a match.
        /// </summary>
        internal bool EqualByAlias(DataSource ds, out string alias)
        {
            alias = string.Empty;

            if (ds == null)
            {
                return false;
            }

            foreach (string item1 in m_aliases)
            {
                foreach (string item2 in ds.Aliases)
                {
                    if (Source.EqualsString(item2, item1))
                    {
                        alias = item1;
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region Private 
        /// <summary>
        /// A name counts as a table variable only when it starts with "@" and is unquoted; a quoted
        /// name starting with "@" is looked up as an ordinary object.
        /// </summary>
        private static bool IsTableVariable(ObjectName objectName)
        {
            return objectName.Name.StartsWith("@", StringComparison.Ordinal) &&
                    objectName.QuoteName == StringHelper.QuoteType.None;
        }

        /// <summary>
        /// Every constructor calls this, so m_columns always exists and uses the same helper.
        /// </summary>
        private void Initialize(MetadataHelper source)
        {
            m_source = source;            
            m_columns = new SourceColumnArray(source);
        }

        /// <summary>
        /// The flag is set before searching, so a null result is not looked up again. Table
        /// variables are searched with the TableVariable filter and other names with
        /// ObjectWithColumns. A result is dropped when the name has a non-empty database part that
        /// the helper reports as absent. A synonym with a base object name is resolved one step by
        /// parsing that name and searching with the SynonymObjects filter, and that result,
        /// possibly null, is returned.
        /// </summary>
        private ObjectItem FindDataObject()
        {
            m_fillObjRef = true;
            SqlTypes filter = IsTableVariable(this) ?
                SqlTypes.TableVariable : SqlTypes.ObjectWithColumns;
            ObjectItem objRef = m_source.FindObject(this, filter);
            if (!m_source.ExistDatabase(DatabaseName) && !HasOnlyName && !string.IsNullOrEmpty(DatabaseName))
            {
                objRef = null;
            }
            
            if (objRef != null && objRef.ObjectType == SqlTypes.Synonym && !string.IsNullOrEmpty(objRef.BaseObjectName))
            {
                ObjectName parse = new ObjectName(objRef.BaseObjectName);
                objRef = m_source.FindObject(parse, SqlTypes.SynonymObjects);
            }
            
            return objRef;
        }

        /// <summary>
        /// Reading ObjRef runs the lookup when needed and fills m_objRef, which the next line
        /// reads. The case rule is taken from the object before columns are added so duplicate
        /// checks use it, and any ROWGUIDCOL column sets the row-guid flag. With no object nothing
        /// changes and the load is tried again on the next read.
        /// </summary>
        private void LoadColumnsFromDataObject()
        {
            if (ObjRef != null)
            {
                m_columns.IsCaseInsensitiveColumns = m_objRef.IsCaseInsensitiveObject;
                foreach (ColumnItem column in ObjRef.Columns)
                {
                    AddColumn(column.Name);
                    if (column.IsRowGuidCol)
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
    /// Keeps sources in insertion order.
    /// </summary>
    internal class DataSourceArray:
        System.Collections.Generic.IEnumerable<DataSource>
    {
        private readonly List<DataSource> m_data = new List<DataSource>();

        public int Count
        {
            get
            {
                return m_data.Count;
            }
        }

        public DataSource this[int index]
        {
            get
            {
                return m_data[index];
            }
        }

        /// <summary>
        /// Null is not stored, but the argument is returned in either case.
        /// </summary>
        public DataSource Add(DataSource dep)
        {
            if (dep != null)
                m_data.Add(dep);

            return dep;
        }

        public void AddRange(System.Collections.Generic.IEnumerable<DataSource> deps)
        {
            foreach (var v in deps)
                this.Add(v);
        }

        public void RemoveAt(int index)
        {
            m_data.RemoveAt(index);
        }

        #region IEnumerable<DataSource> Members

        public System.Collections.Generic.IEnumerator<DataSource> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((System.Collections.Generic.IEnumerable<DataSource>)this).GetEnumerator();
        }

        #endregion
    }


    /// <summary>
    /// Compares column names in one of two modes: OrdinalIgnoreCase when case-insensitive,
    /// otherwise the helper's EqualsString and GetHashCode. Equals and GetHashCode always use the
    /// same mode, and null arguments throw ArgumentNullException.
    /// </summary>
    internal class SourceColumnComparer:
        System.Collections.Generic.IEqualityComparer<SourceColumn>
    {
        private readonly MetadataHelper m_source;
        private bool m_isCaseInsensitive = false;

        internal SourceColumnComparer(bool isCaseInsensitive, MetadataHelper source)
        {
            m_isCaseInsensitive = isCaseInsensitive;
            m_source = source;
        }

        /// <summary>
        /// One instance is shared by a SourceColumnArray and every column added to it, so changing
        /// this switches the mode for all of them at once.
        /// </summary>
        internal bool IsCaseInsensitive
        {
            get
            {
                return m_isCaseInsensitive;
            }
            set
            {
                m_isCaseInsensitive = value;
            }
        }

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
                return StringComparer.OrdinalIgnoreCase.Equals(x.ColumnName, y.ColumnName);
            }
            return m_source.EqualsString(x.ColumnName, y.ColumnName);
        }

        public int GetHashCode(SourceColumn obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            if (m_isCaseInsensitive)
            {
                return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.ColumnName);
            }
            return m_source.GetHashCode(obj.ColumnName);

        }
    }


    /// <summary>
    /// Equals and GetHashCode both go through m_source, so a column must be bound to a comparer, by
    /// its constructor or SetColumnComparer, before it is compared or hashed.
    /// </summary>
    internal class SourceColumn
    {
        private string m_columnName;
        private SourceColumnComparer m_source;
        /// <summary>
        /// The hash is cached on first use and recomputed when the comparer's case rule changes.
        /// </summary>
        private int? m_hashCode;
        private bool m_hashCaseInsensitive;

        #region Construct

        internal SourceColumn(string columnName, SourceColumnComparer source)
        {
            m_columnName = columnName;
            m_source = source;
        }

        internal SourceColumn(ColumnItem column, SourceColumnComparer source)
            :this(column.Name, source)
        {
            m_source = source;
        }

        #endregion

        #region Properties

        internal string ColumnName
        {
            get
            {
                return m_columnName;
            }
            set
            {
                m_columnName = value;
            }
        }

        #endregion

        /// <summary>
        /// Null or a non-SourceColumn gives false; otherwise this column's comparer decides, so the
        /// left-hand column's case rule applies.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as SourceColumn;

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
    }


    /// <summary>
    /// The comparer created here starts with the case-insensitive flag off, so names compare with
    /// the helper's EqualsString until IsCaseInsensitiveColumns is set.
    /// </summary>
    internal class SourceColumnArray
    {
        private readonly SourceColumnComparer m_source;
        private readonly List<SourceColumn> m_columns = new List<SourceColumn>();

        internal SourceColumnArray(MetadataHelper source)
        {
            m_source = new SourceColumnComparer(false, source);
        }

        /// <summary>
        /// The column is bound to this array's comparer before the duplicate check, and the object
        /// itself is changed, so a column taken from another array follows this array's rule
        /// afterwards. A name already present is skipped and the first entry is kept.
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
            foreach (SourceColumn item in sourceColumns)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Scans linearly: a probe column bound to this comparer supplies the hash, each stored
        /// column is compared by cached hash first and by Equals only on a hash match, and the
        /// first match or null is returned.
        /// </summary>
        internal SourceColumn Find(string columnName)
        {
            SourceColumn searchColumn = new SourceColumn(columnName, m_source);

            SourceColumnEqualityComparer comparer = new SourceColumnEqualityComparer();
            int searchHashCode = comparer.GetHashCode(searchColumn);

            foreach (SourceColumn item in m_columns)
            {
                if (comparer.GetHashCode(item) == searchHashCode &&
                    comparer.Equals(item, searchColumn))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the matching entry; Add keeps names unique, so there is at most one.
        /// </summary>
        internal void Remove(string columnName)
        {
            SourceColumn find = Find(columnName);
            if (find != null)
            {
                m_columns.Remove(find);
            }
        }

        internal void Clear()
        {
            m_columns.Clear();
        }

        /// <summary>
        /// Returns the live list, so additions made through it skip the duplicate check in Add.
        /// </summary>
        internal List<SourceColumn> Data
        {
            get
            {
                return m_columns;
            }
        }

        internal int Count
        {
            get
            {
                return m_columns.Count;
            }
        }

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
        /// Delegates to SourceColumn's own Equals and GetHashCode, so each comparison follows the
        /// comparer bound to the columns themselves.
        /// </summary>
        internal class SourceColumnEqualityComparer : System.Collections.Generic.IEqualityComparer<SourceColumn>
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
