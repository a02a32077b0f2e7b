/*
 * Models a table-like source in a query (a named object, an alias or a variable) together with the
 * columns it exposes, and a simple list of such sources. DataSource extends ObjectName with
 * aliases, child sources and a column array. Its columns are either added directly or loaded on
 * first use from the metadata object that Source.FindObject resolves for its name. The object
 * lookup and the column load are cached through flags, so the lookup runs once per instance and
 * loading stops once an object was found. FillFromSomeSources merges several sources into one
 * composite source, and DataSourceCollection holds sources while skipping null entries on Add.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns
{
    /// <summary>
    /// Name parts come from the ObjectName base, and names and aliases are compared through
    /// Source.EqualsString rather than plain string equality.
    /// </summary>
    internal class DataSource : ObjectName
    {
        /// <summary>
        /// Holds columns added explicitly or loaded from ObjRef; it is created in Initialize, which
        /// every constructor reaches either directly or through chaining.
        /// </summary>
        private SourceColumnArray m_columns;
        /// <summary>
        /// Set only after columns were loaded from a found object; while it is false, Columns and
        /// HasRowGuidColumn try to load again.
        /// </summary>
        private bool m_fillColumns;
        /// <summary>
        /// True once a lookup ran or ObjRef was assigned, so a lookup that found nothing is not
        /// repeated.
        /// </summary>
        private bool m_fillObjRef;
        /// <summary>
        /// Written only by LoadColumnsFromDataObject.
        /// </summary>
        private bool m_hasRowGuidColumn;
        private ObjectItem m_objRef;

        internal DataSource(MetadataHelper source)
        {
            Initialize(source);
        }

        internal DataSource(string identifier, bool isAliasSource, bool isVariableSource, MetadataHelper source) : base(
            identifier)
        {
            Initialize(source);
            IsAliasSource = isAliasSource;
            IsVariableSource = isVariableSource;
        }

        /// <summary>
        /// Chains through the Token overload to the ObjectName overload, so the name is parsed from
        /// the token and Initialize runs there.
        /// </summary>
        internal DataSource(Token nameToken, bool isAliasSource, bool isVariableSource, MetadataHelper source) : this(
            nameToken, source)
        {
            IsAliasSource = isAliasSource;
            OriginalName = nameToken;
            IsVariableSource = isVariableSource;
        }

        internal DataSource(Token nameToken, MetadataHelper source) : this(ObjectName.GetObjectName(nameToken), source)
        {
            OriginalName = nameToken;
        }

        /// <summary>
        /// Copies only the four name parts, so aliases, flags and columns start empty; Clone relies
        /// on this before adding its own copies.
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
        /// Set by FillFromSomeSources to the merged sources; Clone copies the list but shares the
        /// same instances.
        /// </summary>
        internal List<DataSource> Childs { get; set; }

        internal SourceColumnArray Columns
        {
            get
            {
                // Alias sources never load from metadata here, so their columns are only those
                // added by AddColumn or FillFromSomeSources.
                if (IsAliasSource || m_fillColumns)
                {
                    return m_columns;
                }

                // If no object is found, m_fillColumns stays false and m_columns is returned as it
                // is; later reads retry, but ObjRef keeps the failed lookup cached.
                LoadColumnsFromDataObject();
                return m_columns;
            }
        }

        /// <summary>
        /// If this data source have some column name with ROWGUIDCOL attribute, HasRowGuidColumn will be true
        /// </summary>
        internal bool HasRowGuidColumn
        {
            get
            {
                // Unlike Columns, this check does not exempt alias sources.
                if (!m_fillColumns)
                {
                    LoadColumnsFromDataObject();
                }

                return m_hasRowGuidColumn;
            }
        }

        internal List<string> Aliases { get; } = new List<string>();

        internal bool IsAliasSource { get; set; }

        public bool IsVariableSource { get; }

        internal bool IsWithSource { get; set; }

        public long Level { get; set; }

        internal ObjectItem ObjRef
        {
            get
            {
                // The lookup runs on first read, and FindDataObject sets m_fillObjRef itself, so a
                // null result is cached as well.
                if (!m_fillObjRef)
                {
                    m_objRef = FindDataObject();
                }

                return m_objRef;
            }
            set
            {
                // Assigning any value, null included, marks the reference as filled and prevents
                // the metadata lookup.
                m_objRef = value;
                m_fillObjRef = true;
            }
        }

        internal Token OriginalName { get; set; }

        internal MetadataHelper Source { get; private set; }

        internal int StatementNumber { get; set; }

        /// <summary>
        /// Matches on the four name parts only; aliases, columns and flags play no part.
        /// </summary>
        public bool Equals(DataSource obj)
        {
            return Equals((ObjectName)obj);
        }

        public bool Equals(ObjectName obj)
        {
            // All four parts must match under Source.EqualsString.
            if (Source.EqualsString(Name, obj.Name) && Source.EqualsString(SchemaName, obj.SchemaName) &&
                Source.EqualsString(DatabaseName, obj.DatabaseName) && Source.EqualsString(ServerName, obj.ServerName))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// An alias equal to an existing one under Source.EqualsString is ignored, so the first
        /// spelling added is kept.
        /// </summary>
        internal void AddAlias(string alias)
        {
            if (!HasAlias(alias))
            {
                Aliases.Add(alias);
            }
        }

        internal void AddColumn(string columnName)
        {
            // Null or empty names are ignored without error.
            if (string.IsNullOrEmpty(columnName))
            {
                return;
            }

            SourceColumn column = new SourceColumn(columnName, null);
            AddColumn(column);
        }

        internal void AddColumn(ParsedColumn sourceColumn)
        {
            // Ignores a null column or one whose ColumnName (its alias, else its parent column) is
            // empty.
            if (sourceColumn == null || string.IsNullOrEmpty(sourceColumn.ColumnName))
            {
                return;
            }

            SourceColumn column = new SourceColumn(sourceColumn, null);
            AddColumn(column);
        }

        internal void AddColumn(SourceColumn column)
        {
            // Goes straight to the array with no emptiness check; the other overloads filter their
            // input first.
            m_columns.Add(column);
        }

        internal void AddColumns(List<string> columnNames)
        {
            foreach (string name in columnNames)
            {
                AddColumn(name);
            }
        }

        /// <summary>
        /// Decides whether a parsed column can belong to this source. A column with a qualifier
        /// must name this source; after that, it must be a ROWGUIDCOL reference while this source
        /// has such a column, or its name must be found in Columns.
        /// </summary>
        internal bool AllowColumn(ParsedColumn column)
        {
            // A column tied to a DataSource object but lacking a qualifier name takes that source
            // as its ParentName; this changes the column that was passed in.
            if (column.Parent != null && column.ParentName == null)
            {
                column.ParentName = column.Parent;
            }

            // An empty qualifier name skips this check, so such columns go on to the name lookup.
            if (column.Parent != null && column.ParentName != null && !string.IsNullOrEmpty(column.ParentName.Name) &&
                !column.ParentName.Equals((object) this))
            {
                return false;
            }

            // A ROWGUIDCOL reference carries a generated ColumnName, so it is matched by the flag
            // rather than by name.
            if (column.IsRowGuidCol && HasRowGuidColumn)
            {
                return true;
            }

            // Reading Columns here may trigger the metadata load.
            if (Columns.Find(column.ColumnName) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds from a copy of the base name, then copies the aliases, a new list over the same
        /// child instances, Level and StatementNumber. Columns, ObjRef, OriginalName and the flags
        /// are not copied, so the clone loads its columns lazily on its own.
        /// </summary>
        internal DataSource Clone()
        {
            DataSource result = new DataSource(base.Clone(), Source);
            result.Aliases.AddRange(Aliases);

            if (Childs != null)
            {
                result.Childs = new List<DataSource>(Childs);
            }

            result.Level = Level;
            result.StatementNumber = StatementNumber;
            return result;
        }

        /// <summary>
        /// Turns this source into a composite of the given sources. A single source is adopted
        /// almost whole when this instance has no OriginalName; otherwise the names, columns and
        /// aliases of all the sources are concatenated.
        /// </summary>
        internal void FillFromSomeSources(DataSourceCollection dataSources)
        {
            Childs = new List<DataSource>(dataSources);
            string tmpName = string.Empty;
            // Default for the composite case; the single-source branch replaces it with the
            // child's own flag.
            IsAliasSource = true;

            // Example: one source named t with alias x gives Name t, Aliases [x] and the columns
            // of t.
            if (dataSources.Count == 1 && OriginalName == null)
            {
                Aliases.AddRange(dataSources[0].Aliases);
                IsAliasSource = dataSources[0].IsAliasSource;
                tmpName = dataSources[0].Name;
                OriginalName = dataSources[0].OriginalName;
                // Reading Columns on the child can load its metadata columns before they are
                // copied.
                m_columns.AddRange(dataSources[0].Columns.Data);

                if (!IsAliasSource)
                {
                    // For a non-alias child, the schema, database and server are parsed from its
                    // original token rather than copied from the child's fields.
                    ObjectName objName = ObjectName.GetObjectName(OriginalName);
                    if (objName != null)
                    {
                        m_schemaName = objName.SchemaName;
                        DatabaseName = objName.DatabaseName;
                        ServerName = objName.ServerName;
                    }
                }
            }
            else
            {
                foreach (DataSource ds in dataSources)
                {
                    // Names are joined with a leading separator, so sources a and b give the name
                    // _a_b.
                    tmpName = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", tmpName, ds.Name);
                    m_columns.AddRange(ds.Columns.Data);

                    // A source without aliases contributes its name in place of an alias.
                    if (ds.Aliases.Count > 0)
                    {
                        Aliases.AddRange(ds.Aliases);
                    }
                    else
                    {
                        Aliases.Add(ds.Name);
                    }
                }
            }

            // With zero sources the loop adds nothing, so Name ends up empty and IsAliasSource
            // stays true.
            Name = tmpName;
        }

        internal bool HasAlias(string alias)
        {
            foreach (string existingAlias in Aliases)
            {
                if (Source.EqualsString(existingAlias, alias))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the column names and the ROWGUIDCOL flag from the resolved object, and does
        /// nothing when no object is found.
        /// </summary>
        internal void LoadColumnsFromDataObject()
        {
            if (ObjRef != null)
            {
                // m_objRef is already filled by the ObjRef read in the condition above.
                m_columns.IsCaseInsensitiveColumns = m_objRef.IsCaseInsensitiveObject;

                foreach (ColumnItem col in ObjRef.Columns)
                {
                    AddColumn(col.Name);

                    if (col.IsRowGuidCol)
                    {
                        m_hasRowGuidColumn = true;
                    }
                }

                m_fillColumns = true;
            }
        }

        private ObjectItem FindDataObject()
        {
            m_fillObjRef = true;
            // Passes this instance as the name to look up, together with SqlTypes.SynonymObjects.
            return Source.FindObject(this, SqlTypes.SynonymObjects);
        }

        private void Initialize(MetadataHelper inSource)
        {
            // The metadata helper is shared with the column array and used for all name
            // comparisons and object lookups.
            Source = inSource;
            m_columns = new SourceColumnArray(inSource);
        }
    }

    /// <summary>
    /// Add and AddRange skip null entries.
    /// </summary>
    internal class DataSourceCollection : IEnumerable<DataSource>
    {
        private readonly List<DataSource> m_data = new List<DataSource>();

        public int Count
        {
            get { return m_data.Count; }
        }

        public DataSource this[int index]
        {
            get { return m_data[index]; }
            set { m_data[index] = value; }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<DataSource>) this).GetEnumerator();
        }

        public IEnumerator<DataSource> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        /// <summary>
        /// Returns its argument, null included, so creation and insertion can be written as one
        /// expression.
        /// </summary>
        public DataSource Add(DataSource dataSource)
        {
            if (dataSource != null)
            {
                m_data.Add(dataSource);
            }

            return dataSource;
        }

        public void AddRange(IEnumerable<DataSource> dataSources)
        {
            foreach (DataSource ds in dataSources)
            {
                Add(ds);
            }
        }

        public void RemoveAt(int index)
        {
            m_data.RemoveAt(index);
        }
    }
}
