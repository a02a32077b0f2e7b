using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.Refactoring.SelectStatement
{
    internal class DataSource : ObjectName
    {
        #region Members fields
        private SourceColumnArray m_columns;

        /// <summary>
        /// Represents if list of column is resolved
        /// </summary>
        private bool m_fillColumns;

        /// <summary>
        /// Represents if object is resolved
        /// </summary>
        private bool m_fillObjRef;

        /// <summary>
        /// Represents if source contains row guid column
        /// </summary>
        private bool m_hasRowGuidColumn;

        /// <summary>
        /// Source object in database
        /// </summary>
        private ObjectItem m_objRef;

        /// <summary>
        /// Data source
        /// </summary>
        private MetadataHelper m_source;
        #endregion Members form for fiels

        #region Properties

        internal List<string> Aliases { get; private set; } = new List<string>();

        /// <summary>
        /// Gets a list of columns in current DataSource
        /// </summary>
        internal SourceColumnArray Columns
        {
            get
            {
                // Alias sources never load columns from metadata; their list is built only through
                // AddColumn and FillFromSomeSources.
                if (!IsAliasSource && !m_fillColumns)
                {
                    LoadColumnsFromDataObject();
                }

                return m_columns;
            }
        }

        /// <summary>
        /// Gets weather this DataSource contains columns with id like this: $guid or ROWGUIDCOL
        /// </summary>
        internal bool HasRowGuidColumn
        {
            get
            {
                // Unlike Columns, this loads even for alias sources, so it can trigger a metadata
                // lookup on a source built from aliases.
                if (!m_fillColumns)
                {
                    LoadColumnsFromDataObject();
                }
                return m_hasRowGuidColumn;
            }
        }

        /// <summary>
        /// Represents if data source is real source in database (table or view)
        /// or constructed source (alias), ANSI only
        /// </summary>
        internal bool IsAliasSource { get; private set; }

        /// <summary>
        /// Gets or sets of level in which an DataSource is defined.
        /// </summary>
        internal long Level { get; set; }

        /// <summary>
        /// Gets or sets the column token of the name.
        /// </summary>
        internal Token NameToken { get; private set; }

        /// <summary>
        /// Gets a typed object found in data source
        /// </summary>
        /// <value></value>
        internal ObjectItem ObjRef
        {
            get
            {
                // The flag is set inside FindDataObject, so a null result is cached too and the
                // lookup is not repeated until Source changes.
                if (!m_fillObjRef)
                {
                    m_objRef = FindDataObject();
                }

                return m_objRef;
            }
        }

        internal MetadataHelper Source
        {
            get => m_source;
            set
            {
                // Changing the metadata source invalidates both cached lookups; the next read of
                // ObjRef or Columns resolves again against the new source.
                if (m_source != value)
                {
                    m_source = value;
                    m_fillObjRef = false;
                    m_fillColumns = false;
                }
            }
        }
        #endregion //Properties

        #region Constructor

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
            : base(identifier)
        {
            Initialize(source);
            IsAliasSource = isAliasSource;
        }

        /// <summary>
        /// IsAliasSource is set after the chained constructor, so it is false while that
        /// constructor runs.
        /// </summary>
        internal DataSource(Token nameToken, bool isAliasSource, MetadataHelper source)
            : this(nameToken, source)
        {
            IsAliasSource = isAliasSource;
        }

        /// <summary>
        /// The parsed object name is copied field by field through the private constructor, and the
        /// token is kept for later reference.
        /// </summary>
        internal DataSource(Token nameToken, MetadataHelper source)
            : this(GetObjectName(nameToken), source)
        {
            NameToken = nameToken;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="source"></param>
        private DataSource(ObjectName name, MetadataHelper source)
        {
            Initialize(source);

            Name = name.Name;
            SchemaName = name.SchemaName;
            DatabaseName = name.DatabaseName;
            ServerName = name.ServerName;
        }
        #endregion //Constructor

        #region Public methods
        public DataSource Clone()
        {
            // Columns are not copied; the clone starts with an empty column list and loads its own
            // on first access. Aliases get a new list so changes to one copy do not affect the
            // other.
            return new DataSource(this, m_source)
            {
                NameToken = NameToken,
                Aliases = new List<string>(Aliases),
                Level = Level,
                IsAliasSource = IsAliasSource
            };
        }

        public bool Equals(DataSource obj)
        {
            return Equals((ObjectName)obj);
        }

        /// <summary>
        /// All four name parts must match under the metadata source's string comparison; null parts
        /// are compared as given by that comparison.
        /// </summary>
        public bool Equals(ObjectName obj)
        {
            // Compare by object name
            if (Source.EqualsString(Name, obj.Name) &&
                Source.EqualsString(SchemaName, obj.SchemaName) &&
                Source.EqualsString(DatabaseName, obj.DatabaseName) &&
                Source.EqualsString(ServerName, obj.ServerName))
            {
                return true;
            }

            return false;
        }
        #endregion Public methods

        #region Internal methods
        /// <summary>
        /// Duplicates are detected with the source's string comparison, so aliases differing only
        /// by a rule that comparison ignores are added once.
        /// </summary>
        internal void AddAlias(string alias)
        {
            if (!HasAlias(alias))
            {
                Aliases.Add(alias);
            }
        }

        /// <summary>
        /// Null or empty names are ignored so no blank column enters the list.
        /// </summary>
        internal void AddColumn(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                return;
            }

            var column = new SourceColumn(columnName, null);
            AddColumn(column);
        }

        internal void AddColumn(SourceColumn column)
        {
            m_columns.Add(column);
        }

        internal bool AllowColumn(ParsedColumn column)
        {
            // Column has parent, but parent is not equals with data source
            if (column.Parent != null && !string.IsNullOrEmpty(column.ParentName.Name) && !column.ParentName.Equals(this))
            {
                return false;
            }

            // Column is row guid col and datasource has row guid col
            if (column.IsRowGuidCol && HasRowGuidColumn)
            {
                return true;
            }
           
            // Data source contains column
            if (Columns.Find(column.ColumnName) == null)
            {
                return false;
            }
            return true;
        }

        internal bool EqualByAlias(DataSource ds, out string alias)
        {
            alias = string.Empty;

            if (ds == null)
            {
                return false;
            }

            // Returns the first alias of this source that also appears among the other source's
            // aliases, in this source's alias order.
            foreach (var a1 in Aliases)
            {
                foreach (var a2 in ds.Aliases)
                {
                    if (Source.EqualsString(a2, a1))
                    {
                        alias = a1;
                        return true;
                    }
                }
            }

            return false;
        }

        internal bool EqualByNameAndAlias(DataSource ds, out string alias, out ObjectName dsName)
        {
            alias = string.Empty;
            dsName = null;

            if (ds == null)
            {
                return false;
            }

            // Compare object name and alias
            foreach (var a in ds.Aliases)
            {
                if (Source.EqualsString(Name, a))
                {
                    alias = a;
                    dsName = this;
                    return true;
                }
            }

            // Compare alias and object name
            foreach (var a in Aliases)
            {
                if (Source.EqualsString(ds.Name, a))
                {
                    alias = a;
                    dsName = ds;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Data source create from collection of sources
        /// </summary>
        /// <param name="datasources"></param>
        internal void FillFromSomeSources(DataSourceArray datasources)
        {
            var name = string.Empty;
            // Builds one combined alias source, used when a column cannot be tied to a single
            // source. For sources "a" and "b" the name becomes "_a_b".
            IsAliasSource = true;

            foreach (var ds in datasources)
            {
                name = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", name, ds.Name);
                // Reading ds.Columns may load each source's metadata columns; duplicate names
                // across sources are kept only once by SourceColumnArray.Add.
                m_columns.AddRange(ds.Columns.Data);
                if (ds.Aliases.Count > 0)
                {
                    // A source without aliases contributes its own name so it can still be matched
                    // by alias.
                    Aliases.AddRange(ds.Aliases);
                }
                else
                {
                    Aliases.Add(ds.m_name);
                }
            }

            Name = name;
        }

        internal bool HasAlias(string alias)
        {
            foreach (var a in Aliases)
            {
                if (Source.EqualsString(a, alias))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion Internal methods

        #region Private methods
        /// <summary>
        /// Find data object and sets flag m_fillObjRef to true
        /// </summary>
        /// <returns></returns>
        private ObjectItem FindDataObject()
        {
            m_fillObjRef = true;
            // A name starting with an unquoted @ is looked up only as a table variable; any other
            // name as a table or view.
            var type = (SqlTypes)(IsTableVariable(this)
                ? (long)SqlTypes.TableVariable
                : ((long)SqlTypes.Table | (long)SqlTypes.View));

            var objRef = Source.FindObject(this, type);

            // Don't allow using a definition for the database name to resolve a database object. ANSI only
            if (!m_source.ExistDatabase(DatabaseName) && !HasOnlyName && !string.IsNullOrEmpty(DatabaseName))
            {
                objRef = null;
            }

            // If in synonyms create objectName and find it
            if (objRef != null &&
                (objRef.ObjectType == SqlTypes.Synonym) &&
                !string.IsNullOrEmpty(objRef.BaseObjectName))
            {
                var objName = new ObjectName(objRef.BaseObjectName);
                objRef = Source.FindObject(objName, SqlTypes.SynonymObjects);
            }

            return objRef;
        }

        private void Initialize(MetadataHelper source)
        {
            m_source = source;
            m_columns = new SourceColumnArray(source);
        }

        private static bool IsTableVariable(ObjectName objectName)
        {
            return objectName.Name.StartsWith("@", StringComparison.Ordinal) && (objectName.QuoteName == StringHelper.QuoteType.None);
        }

        /// <summary>
        /// Load column form data object and sets flag m_fillColumns to true
        /// </summary>
        private void LoadColumnsFromDataObject()
        {
            // If no object is found, m_fillColumns stays false, so every later read of Columns or
            // HasRowGuidColumn retries the lookup.
            if (ObjRef != null)
            {
                // The case rule is set before adding columns so duplicate detection during the
                // loop uses the object's own case sensitivity.
                m_columns.IsCaseInsensitiveColumns = m_objRef.IsCaseInsensitiveObject;
                foreach (var column in ObjRef.Columns)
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
        #endregion Private methods
    }
}
