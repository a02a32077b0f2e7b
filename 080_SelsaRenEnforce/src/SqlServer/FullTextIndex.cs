using System;

using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

using SMO = Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Full text index
    /// </summary>
    public sealed class FullTextIndex : DatabaseSubObject, IScriptable
    {
        /// <summary>
        /// Indexed columns
        /// </summary>
        private FullTextIndexColumnCollection indexedColumns;

        /// <summary>
        /// Smo full text index
        /// </summary>
        private SMO.FullTextIndex smoIndex;
        /// <summary>
        /// Creates a new instance of the FulltextIndex
        /// </summary>
        /// <param name="i">Scripter full text index</param>
        /// <param name="t">Parent table</param>
        internal FullTextIndex(Sql2005FulltextIndex i, Table t) : base(t.Database, GetCatalogName(i))
        {
            ScripterIndex = i;
            Parent = t;
        }

        /// <summary>
        /// Name of the full text catalog
        /// </summary>
        public string CatalogName
        {
            get
            {
                // An index with no catalog reports an empty name rather than null.
                if (ScripterIndex.FulltextCatalog == null)
                    return string.Empty;
                return ScripterIndex.FulltextCatalog.Name;
            }
        }

        /// <summary>
        /// Change tracking
        /// </summary>
        public ChangeTracking ChangeTracking
        {
            get
            {
                // Scripter codes "A", "M" and "O" map directly; any other value falls back to
                // querying SMO.
                switch (ScripterIndex.ChangeTrackingState)
                {
                    case "A":
                        return ChangeTracking.Automatic;
                    case "M":
                        return ChangeTracking.Manual;
                    case "O":
                        return ChangeTracking.Off;
                }

                return (ChangeTracking)SmoIndex.ChangeTracking;
            }
        }

        /// <summary>
        /// Number of documents processed
        /// </summary>
        public int DocumentsProcessed
        {
            get
            {
                // Servers older than SQL Server 2005 report zero here without contacting SMO;
                // ItemCount, NumberOfFailures and PendingChanges follow the same rule.
                if (!Parent.Parent.Parent.IsSql2005OrGreater) return 0;

                return SmoIndex.DocumentsProcessed;
            }
        }

        /// <summary>
        /// Name of the file group
        /// </summary>
        public string FilegroupName
        {
            get { return ScripterIndex.FileGroupName; }
        }

        /// <summary>
        /// Indexed columns
        /// </summary>
        public FullTextIndexColumnCollection IndexedColumns
        {
            get
            {
                if (indexedColumns == null)
                    indexedColumns = new FullTextIndexColumnCollection(this);
                return indexedColumns;
            }
        }

        /// <summary>
        /// Flag if is enabled
        /// </summary>
        public bool IsEnabled
        {
            get { return !ScripterIndex.IsDisabled; }
        }

        /// <summary>
        /// Item count
        /// </summary>
        public int ItemCount
        {
            get
            {
                if (!Parent.Parent.Parent.IsSql2005OrGreater) return 0;

                return SmoIndex.ItemCount;
            }
        }

        /// <summary>
        /// Failures count
        /// </summary>
        public int NumberOfFailures
        {
            get
            {
                if (!Parent.Parent.Parent.IsSql2005OrGreater) return 0;

                return SmoIndex.NumberOfFailures;
            }
        }

        /// <summary>
        /// Parent can be a View or a Table
        /// </summary>
        public TableViewBase Parent { get; }

        /// <summary>
        /// Parent
        /// </summary>
        protected override RuledObjectBase ParentSqlObject
        {
            get
            {
                return Parent;
            }
        }

        /// <summary>
        /// Pending changes
        /// </summary>
        public int PendingChanges
        {
            get
            {
                if (!Parent.Parent.Parent.IsSql2005OrGreater) return 0;

                return SmoIndex.PendingChanges;
            }
        }

        /// <summary>
        /// Population status
        /// </summary>
        public IndexPopulationStatus PopulationStatus
        {
            // Has no version guard, unlike the counters, so it always queries SMO.
            get { return (IndexPopulationStatus)SmoIndex.PopulationStatus; }
        }

        /// <summary>
        /// Scripter index
        /// </summary>
        internal Sql2005FulltextIndex ScripterIndex { get; }

        /// <summary>
        /// Smo full text index
        /// </summary>
        internal SMO.FullTextIndex SmoIndex
        {
            get
            {
                if (smoIndex == null)
                {
                    // SMO exposes one full-text index per table or view, reached as a property and
                    // not by name.
                    smoIndex = Parent.SmoTableViewBase.FullTextIndex;
                }

                return smoIndex;
            }
        }

        /// <summary>
        /// Sql object type
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.FullTextIndex; }
        }

        /// <summary>
        /// Stoplist name
        /// </summary>
        public string StoplistName
        {
            get
            {
                // Stoplists need SQL Server 2008 or later; older servers give an empty name and
                // option Off.
                if (!Parent.Parent.Parent.IsSql2008OrGreater) return string.Empty;

                return SmoIndex.StopListName;
            }
        }

        /// <summary>
        /// Stoplist option
        /// </summary>
        public StopListOption StoplistOption
        {
            get
            {
                if (!Parent.Parent.Parent.IsSql2008OrGreater) return StopListOption.Off;

                return (StopListOption)SmoIndex.StopListOption;
            }
        }

        /// <summary>
        /// Name of the unique index
        /// </summary>
        public string UniqueIndexName
        {
            // Throws when the scripter index has no unique index; ToString handles that case.
            get { return ScripterIndex.UniqueIndex.Name; }
        }

        #region IScriptable Members

        /// <summary>
        /// Script definition
        /// </summary>
        /// <returns>Script</returns>
        public string Script()
        {
            ScripterIndex.ScriptCreate(out string script);
            return script;
        }

        /// <summary>
        /// Returns the unique index name.
        /// </summary>
        /// <returns>Unique index name</returns>
        public override string ToString()
        {
            // Falls back to the bracketed class name when no unique index is set.
            if (ScripterIndex.UniqueIndex != null)
            {
                return ScripterIndex.UniqueIndex.QualifiedName;
            }
            else
                return "[" + ScripterIndex.ObjectClassName + "]";
        }

        /// <summary>
        /// Gets the catalog name.
        /// </summary>
        /// <param name="index">Index to get the catalog from</param>
        /// <returns>Catalog name</returns>
        private static string GetCatalogName(Sql2005FulltextIndex index)
        {
            // Static so the constructor can call it in the base-constructor argument before the
            // instance exists.
            if (index.FulltextCatalog == null)
                return string.Empty;
            else
                return index.FulltextCatalog.Name;
        }

        #endregion IScriptable
    }

}
