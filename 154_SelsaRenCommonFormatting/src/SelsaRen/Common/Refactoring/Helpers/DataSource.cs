/*
 * Models the named sources referenced by a parsed SQL statement and decides which parsed column
 * references belong to them. A DataSource carries a four-part name, aliases and a column list. For
 * a source that names a real object, the columns are loaded lazily from the metadata object found
 * through MetadataHelper. An alias source built from several sources instead merges their columns
 * by value. SourceColumnArray keeps each column list free of duplicates through one shared
 * SourceColumnComparer, whose case mode can be switched after columns are stored. ParsedColumn
 * splits a column reference into its column part and its qualifier, and AllowColumn matches such a
 * reference against a source.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;


namespace SelsaRen.Common.Refactoring.Helpers
{
    [ExcludeFromCodeCoverage]
    internal class DataSource : ObjectName
    {
        /// <summary>
        /// Other names the source is known by. AddAlias keeps this list free of duplicates under
        /// MetadataHelper.EqualsString, but FillFromSomeSources and Clone append to it directly.
        /// </summary>
        internal List<string> Aliases { get; } = new List<string>();
        /// <summary>
        /// Unnamed source; FillFromSomeSources later supplies its name, aliases and columns.
        /// </summary>
        internal DataSource(MetadataHelper source)
        {
            Initialize(source);
        }

        internal DataSource(string identifier, bool isAliasSource, MetadataHelper source) : base(identifier)
        {
            Initialize(source);
            // Set after Initialize. An alias source never loads columns from metadata, so its
            // columns come only from AddColumn, FillFromSomeSources or Clone.
            IsAliasSource = isAliasSource;
        }

        internal DataSource(Token nameToken, bool isAliasSource, MetadataHelper source) : this(nameToken, source)
        {
            IsAliasSource = isAliasSource;
        }

        /// <summary>
        /// Converts the name token into its name parts first, then copies them through the
        /// ObjectName constructor.
        /// </summary>
        internal DataSource(Token nameToken, MetadataHelper source) : this(GetObjectName(nameToken), source)
        {
        }

        /// <summary>
        /// Copies only the four name parts. Aliases, columns and flags start empty, which is why
        /// Clone copies them separately.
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
        /// Sources merged into an alias source by FillFromSomeSources; null for any other source.
        /// </summary>
        internal List<DataSource> Childs { get; private set; }

        internal SourceColumnArray Columns
        {
            get
            {
                // Alias sources return whatever columns were added; other sources load from
                // metadata until a load succeeds. If no object is found, m_fillColumns stays
                // false, so each later read re-enters the load, but ObjRef returns its cached null
                // without a second lookup.
                if (IsAliasSource || m_fillColumns)
                {
                    return m_columns;
                }

                LoadColumnsFromDataObject();
                return m_columns;
            }
        }

        internal bool HasRowGuidColumn
        {
            get
            {
                // The flag is only reliable after the metadata columns have been read, because
                // LoadColumnsFromDataObject sets it while walking them. For alias sources it is
                // set by FillFromSomeSources or Clone instead, and a load only ever turns it on.
                if (!m_fillColumns)
                {
                    LoadColumnsFromDataObject();
                }

                return m_hasRowGuidColumn;
            }
        }

        internal bool IsAliasSource { get; private set; }

        public long Level { get; set; }

        internal ObjectItem ObjRef
        {
            get
            {
                // The lookup result, including null, is cached after the first read.
                if (!m_fillObjRef)
                {
                    m_objRef = FindDataObject();
                }

                return m_objRef;
            }
        }

        internal MetadataHelper Source { get; private set; }

        internal int StatementNumber { get; set; }

        public bool Equals(DataSource obj)
        {
            // Routes DataSource comparisons to the name-part comparison below. Two sources are
            // equal when all four name parts match, regardless of their aliases or columns.
            return Equals(obj as ObjectName);
        }

        public bool Equals(ObjectName obj)
        {
            // Each part is compared with MetadataHelper.EqualsString, so the matching rules come
            // from the metadata helper.
            if (Source.EqualsString(Name, obj.Name) && Source.EqualsString(SchemaName, obj.SchemaName) &&
                Source.EqualsString(DatabaseName, obj.DatabaseName) && Source.EqualsString(ServerName, obj.ServerName))
            {
                return true;
            }

            return false;
        }

        internal void AddAlias(string alias)
        {
            if (!HasAlias(alias))
            {
                Aliases.Add(alias);
            }
        }

        internal void AddColumn(string columnName)
        {
            // Null or empty names are ignored without an error.
            if (string.IsNullOrEmpty(columnName))
            {
                return;
            }

            // The comparer is left null here; SourceColumnArray.Add binds the array's comparer
            // before the column is stored.
            var column = new SourceColumn(columnName, null);
            AddColumn(column);
        }

        internal void AddColumn(SourceColumn column)
        {
            // Duplicates under the array's current case mode are dropped by SourceColumnArray.Add.
            m_columns.Add(column);
        }

        internal bool AllowColumn(ParsedColumn column)
        {
            // A column with a parent source and a non-empty qualifier is rejected outright when
            // that qualifier does not equal this source. An unqualified column falls through to
            // the column checks.
            if (column.Parent != null && !string.IsNullOrEmpty(column.ParentName?.Name) &&
                !column.ParentName.Equals((object)this))
            {
                return false;
            }

            // A row-guid pseudo-column is accepted on this flag alone, because its ParentColumn is
            // a generated name rather than a listed column.
            if (column.IsRowGuidCol && HasRowGuidColumn)
            {
                return true;
            }

            // Reading Columns may trigger the lazy metadata load.
            if (Columns.Find(column.ColumnName) != null)
            {
                return true;
            }

            return false;
        }

        internal DataSource Clone()
        {
            // base.Clone copies the name parts, and the constructor gives the copy its own empty
            // column array.
            var src = new DataSource(base.Clone(), Source);
            src.Aliases.AddRange(Aliases);
            if (Childs != null)
            {
                // The child list is copied, but the child sources themselves are shared with the
                // original.
                src.Childs = new List<DataSource>(Childs);
            }

            src.Level = Level;
            src.StatementNumber = StatementNumber;
            src.IsAliasSource = IsAliasSource;
            // Only alias columns are copied. A non-alias copy reloads its columns from metadata on
            // first access, because neither the fill flags nor the cached object are copied.
            if (IsAliasSource)
            {
                // New SourceColumn instances are made because Add rebinds a column to the
                // receiving array's comparer. Adding the originals would move them off this
                // source's comparer.
                src.m_columns.AddRange(m_columns.Data.Select(c => new SourceColumn(c.ColumnName, null)));
                src.m_hasRowGuidColumn = m_hasRowGuidColumn;
            }

            return src;
        }

        internal void FillFromSomeSources(DataSourceArray dataSources)
        {
            // Overwrites Childs but appends to any existing columns and aliases.
            Childs = new List<DataSource>(dataSources);
            var name = string.Empty;
            IsAliasSource = true;
            foreach (DataSource source in dataSources)
            {
                // Prefixes each part with an underscore: sources a then b give "_a", then "_a_b".
                name = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", name, source.Name);
                // Reading each source's Columns may load that source from metadata. Merged columns
                // are deduplicated by SourceColumnArray.Add.
                m_columns.AddRange(source.Columns.Data.Select(c => new SourceColumn(c.ColumnName, null)));
                m_hasRowGuidColumn |= source.HasRowGuidColumn;
                if (source.Aliases.Count > 0)
                {
                    // Appended without the HasAlias check that AddAlias uses.
                    Aliases.AddRange(source.Aliases);
                }
                else
                {
                    // A source without aliases contributes its m_name field instead.
                    Aliases.Add(source.m_name);
                }
            }

            Name = name;
        }

        internal SourceColumn GetColumnByName(string columnName)
        {
            // Looks up the stored list directly, without the lazy metadata load that the Columns
            // property performs.
            return m_columns.Find(columnName);
        }

        internal bool HasAlias(string alias)
        {
            // Linear scan using the metadata string comparison; an empty alias list gives false.
            foreach (var al in Aliases)
            {
                if (Source.EqualsString(al, alias))
                {
                    return true;
                }
            }

            return false;
        }

        private ObjectItem FindDataObject()
        {
            // The flag is set before the lookup, so a null result is cached too and FindObject
            // runs at most once per instance.
            m_fillObjRef = true;
            return Source.FindObject(this, SqlTypes.SynonymObjects);
        }

        private void Initialize(MetadataHelper inSource)
        {
            Source = inSource;
            // Every constructor reaches this, so Source and m_columns are set after construction.
            // The comparer starts in case-sensitive mode.
            m_columns = new SourceColumnArray(inSource);
        }

        private void LoadColumnsFromDataObject()
        {
            if (ObjRef != null)
            {
                // The object's case mode is applied before columns are added, so deduplication
                // already uses it.
                m_columns.IsCaseInsensitiveColumns = m_objRef.IsCaseInsensitiveObject;
                foreach (var column in ObjRef.Columns)
                {
                    AddColumn(column.Name);
                    if (column.IsRowGuidCol)
                    {
                        m_hasRowGuidColumn = true;
                    }
                }

                // Marked as loaded only when an object was found.
                m_fillColumns = true;
            }
        }

        private SourceColumnArray m_columns;
        /// <summary>
        /// True once columns were read from a found metadata object.
        /// </summary>
        private bool m_fillColumns;
        /// <summary>
        /// True once FindDataObject has run, even if it found nothing.
        /// </summary>
        private bool m_fillObjRef;
        private bool m_hasRowGuidColumn;
        private ObjectItem m_objRef;
    }

    /// <summary>
    /// List of sources that skips null entries on Add and locates entries by four-part name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class DataSourceArray : IEnumerable<DataSource>
    {
        private readonly List<DataSource> m_data = new List<DataSource>();

        public int Count => m_data.Count;

        public DataSource this[int index]
        {
            get { return m_data[index]; }
            set { m_data[index] = value; }
        }

        #region IEnumerable<DataSource> Members

        public System.Collections.IEnumerator GetEnumerator()
        {
            // The non-generic enumerator delegates to the explicit generic one, which enumerates
            // the underlying list.
            return ((IEnumerable<DataSource>)this).GetEnumerator();
        }

        IEnumerator<DataSource> IEnumerable<DataSource>.GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion

        public DataSource Add(DataSource dep)
        {
            // Null is not stored, but the argument is returned either way.
            if (dep != null)
            {
                m_data.Add(dep);
            }

            return dep;
        }

        public void AddRange(IEnumerable<DataSource> dataSources)
        {
            foreach (var source in dataSources)
            {
                Add(source);
            }
        }

        public void Clear()
        {
            m_data.Clear();
        }

        public DataSource Find(DataSource dep)
        {
            // Returns the first entry whose four name parts match under
            // MetadataHelper.EqualsString, or null; aliases are not considered.
            foreach (DataSource dataDep in this)
            {
                if (dataDep.Equals(dep))
                {
                    return dataDep;
                }
            }

            return null;
        }

        public void RemoveAt(int index)
        {
            m_data.RemoveAt(index);
        }
    }

    [ExcludeFromCodeCoverage]
    internal class SourceColumnComparer : IEqualityComparer<SourceColumn>
    {
        internal SourceColumnComparer(bool isCaseInsensitive, MetadataHelper source)
        {
            IsCaseInsensitive = isCaseInsensitive;
            m_source = source;
        }

        internal bool IsCaseInsensitive { get; set; }
        private readonly MetadataHelper m_source;

        public bool Equals(SourceColumn x, SourceColumn y)
        {
            if (x == null) throw new ArgumentNullException(nameof(x));
            if (y == null) throw new ArgumentNullException(nameof(y));

            // In case-insensitive mode, ordinal ignore-case matching makes "ID" and "Id" equal;
            // otherwise the rules come from MetadataHelper.
            if (IsCaseInsensitive)
            {
                return StringComparer.OrdinalIgnoreCase.Equals(x.ColumnName, y.ColumnName);
            }

            return m_source.EqualsString(x.ColumnName, y.ColumnName);
        }

        public int GetHashCode(SourceColumn obj)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));

            if (IsCaseInsensitive)
            {
                return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.ColumnName);
            }

            return m_source.GetHashCode(obj.ColumnName);
        }
    }

    [ExcludeFromCodeCoverage]
    internal class SourceColumn
    {
        internal SourceColumn(SourceColumnComparer source)
        {
            m_source = source;
        }

        internal SourceColumn(string columnName, SourceColumnComparer source)
        {
            ColumnName = columnName;
            m_source = source;
        }

        internal SourceColumn(ColumnItem column, SourceColumnComparer source) : this(column.Name, source)
        {
            m_source = source;
        }

        internal string ColumnName { get; set; }

        /// <summary>
        /// The hash is cached on first use and recomputed when the comparer's case mode changes. A
        /// later change to ColumnName does not update it.
        /// </summary>
        private int? m_hashCode;
        private bool m_hashCaseInsensitive;
        private SourceColumnComparer m_source;

        public override bool Equals(object obj)
        {
            var source = obj as SourceColumn;
            // Null and non-SourceColumn arguments compare unequal.
            return source != null && m_source.Equals(this, source);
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

        /// <summary>
        /// Called by SourceColumnArray.Add to bind the column to that array's shared comparer.
        /// </summary>
        internal void SetColumnComparer(SourceColumnComparer comparer)
        {
            m_source = comparer;
        }
    }

    [ExcludeFromCodeCoverage]
    internal class SourceColumnArray
    {
        internal SourceColumnArray(MetadataHelper source)
        {
            m_source = new SourceColumnComparer(false, source);
        }

        internal List<SourceColumn> Data { get; } = new List<SourceColumn>();
        private readonly SourceColumnComparer m_source;

        internal int Count => Data.Count;

        internal bool IsCaseInsensitiveColumns
        {
            // Switching the mode affects every stored column at once. Columns already stored are
            // not deduplicated again.
            set { m_source.IsCaseInsensitive = value; }
        }

        internal void Add(SourceColumn column)
        {
            // Binding happens before the duplicate check, so even a rejected column ends up bound
            // to this array's comparer.
            column.SetColumnComparer(m_source);
            if (Find(column.ColumnName) == null)
            {
                Data.Add(column);
            }
        }

        internal void AddRange(IEnumerable<SourceColumn> sourceColumns)
        {
            foreach (var col in sourceColumns)
            {
                Add(col);
            }
        }

        internal void Clear()
        {
            Data.Clear();
        }

        internal SourceColumn Find(string columnName)
        {
            // The probe is bound to this array's comparer, so its hash uses the current case mode.
            var col = new SourceColumn(columnName, m_source);
            var comparer = new SourceColumnEqualityComparer();
            var hash = comparer.GetHashCode(col);
            foreach (var dataColumn in Data)
            {
                // Linear scan. The cached hash filters candidates before the full Equals, and the
                // first match or null is returned.
                if (comparer.GetHashCode(dataColumn) == hash && comparer.Equals(dataColumn, col))
                {
                    return dataColumn;
                }
            }

            return null;
        }

        /// <summary>
        /// Adapter that forwards to SourceColumn's own Equals and GetHashCode, so lookups use the
        /// bound comparer and its cached hash.
        /// </summary>
        internal class SourceColumnEqualityComparer : IEqualityComparer<SourceColumn>
        {
            public bool Equals(SourceColumn x, SourceColumn y)
            {
                if (x == null) throw new ArgumentNullException(nameof(x));
                return x.Equals(y);
            }

            public int GetHashCode(SourceColumn obj)
            {
                if (obj == null) throw new ArgumentNullException(nameof(obj));
                return obj.GetHashCode();
            }
        }
    }

    [ExcludeFromCodeCoverage]
    internal class ParsedColumn
    {
        private readonly MetadataHelper m_source;

        public ParsedColumn(MetadataHelper source)
        {
            m_source = source;
            IsSourceColumn = false;
        }

        public ParsedColumn(Token parentName, MetadataHelper source) : this(source)
        {
            SetParentColumnName(parentName);
        }

        /// <summary>
        /// Takes the column from the Name part and keeps the MoveRight-shifted clone as qualifier
        /// only if it still has a Name; the argument itself is not moved.
        /// </summary>
        public ParsedColumn(ObjectName columnName, MetadataHelper source) : this(source)
        {
            ParentColumn = columnName.Name;
            var objName = columnName.Clone();
            objName.MoveRight();
            if (!string.IsNullOrEmpty(objName.Name))
            {
                ParentName = objName;
            }
        }

        internal string ColumnName
        {
            // The alias wins when set; assigning null restores ParentColumn.
            get { return m_columnAlias ?? ParentColumn; }
            set { m_columnAlias = value; }
        }

        public Token ColumnToken { get; internal set; }

        internal bool IsEmptyParentName
        {
            get
            {
                if (string.IsNullOrEmpty(ParentName?.Name))
                {
                    return true;
                }

                return false;
            }
        }

        public bool IsRowGuidCol { get; set; }

        internal bool IsSourceColumn { get; set; }

        internal DataSource Parent { get; set; }

        internal string ParentColumn { get; private set; }

        internal ObjectName ParentName { get; set; }

        public long SelectLevel
        {
            set { }
        }

        internal void FillParentFromSources(DataSourceArray dataSources)
        {
            if (dataSources.Count > 0)
            {
                if (Parent == null)
                {
                    Parent = new DataSource(m_source);
                }

                Parent.FillFromSomeSources(dataSources);
            }
        }

        private string m_columnAlias;

        internal void SetParentColumnName(Token inColumnToken)
        {
            var parentName = ObjectName.GetObjectName(inColumnToken);
            // Row-guid pseudo-columns are recognized by name: ROWGUIDCOL or $ROWGUID in the column
            // position.
            if (m_source.EqualsString(parentName.Name, "ROWGUIDCOL") || m_source.EqualsString(parentName.Name, "$ROWGUID"))
            {
                // get column name and other name parts from column name
                Token columnToken = null;
                if (inColumnToken is NonterminalToken nt)
                {
                    // For a larger construct, the last OBJECT_NAME token found below it is taken
                    // as the column reference.
                    if (inColumnToken.Symbol.Index != (int)SqlParser.ProductionIndexes.OBJECT_NAME)
                    {
                        var additionalProductions = new List<int>();
                        additionalProductions.Add((int)SqlParser.ProductionIndexes.OBJECT_NAME);
                        var searchResult = SelsaRen.Common.Formatting.Helpers.ParsedTreeHelper.FindTokens(nt, additionalProductions, null, additionalProductions);
                        if (searchResult.Count > 0)
                        {
                            columnToken = searchResult[searchResult.Count - 1];
                        }
                    }
                    else
                    {
                        columnToken = inColumnToken;
                    }
                    // Reduces the token to its leftmost non-comment terminal. A terminal returned
                    // by the search gives null here, so the normal path is taken.
                    columnToken = (columnToken as NonterminalToken)?.LeftmostTerminalNonComment;
                }
                else
                {
                    columnToken = inColumnToken;
                }

                if (columnToken != null)
                {
                    // The keyword must also be the token's own text; otherwise the normal path
                    // below is taken.
                    if (m_source.EqualsString(columnToken.Text, "ROWGUIDCOL") || m_source.EqualsString(columnToken.Text, "$ROWGUID"))
                    {
                        // The column part becomes a generated name made of the keyword, an
                        // underscore and its string hash code, so AllowColumn relies on
                        // IsRowGuidCol instead. ColumnToken stays unset on this path.
                        ParentColumn = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", parentName.Name, parentName.Name.GetHashCode());
                        parentName.MoveRight();
                        ParentName = parentName;
                        IsRowGuidCol = true;
                        return;
                    }
                }
            }

            // Normal path: the Name part is the column and the shifted remainder, if non-empty, is
            // the qualifier. An unqualified reference leaves ParentName null.
            ParentColumn = parentName.Name;
            parentName.MoveRight();
            ParentName = string.IsNullOrEmpty(parentName.Name) ? null : parentName;
            ColumnToken = inColumnToken;
        }
    }
}
