/*
 * A Dependency is a five-part object reference plus what analysis learned about it: dependency
 * flags, an item-class mask, collected columns and aliases, and a lazily resolved ISqlObject.
 * FindObjectInDB looks the object up in the connected database metadata on first need, from
 * ObjectId, ScripterSqlObject or ExistsColumn, and caches the result, found or not, until
 * DropCache clears it. Changing a name, or narrowing ObjectType away from the resolved object's
 * class, drops that cache so the next access searches again. Join and the DependencyType setter
 * merge flags and item classes with the same narrow-or-widen rule.
 */
namespace SelsaRen.Common.Dependency
{
    using SelsaRen.Common.Dependency.Helpers;
    using SelsaRen.Common.Scripting;
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class Dependency : ObjectRef, IEquatable<Dependency>
    {
        /// <summary>
        /// Kept unique under the database's case rule by AddAlias; Join appends another
        /// dependency's aliases directly.
        /// </summary>
        private readonly List<string> m_aliases = new List<string>();

        private readonly ColumnDependencyList m_columns = new ColumnDependencyList();

        private DependencyType m_dependencyType;

        private bool m_detectedSchema;

        private bool m_isLoaded;

        private bool m_isSystemObject;

        private long m_level;

        private ItemClass m_objectType;

        /// <summary>
        /// Null both before any lookup and after a lookup that found nothing, so m_isLoaded is what
        /// tells the two apart.
        /// </summary>
        private ISqlObject m_sqlObject;

        private TemporaryType m_temporaryObjectType;

        internal Dependency(ObjectRef objRef, DependencyType dependencyType, ItemClass itemClass, ISqlObject sqlObject = null)
        {
            // CopyFrom resets the names and calls the DropCache override, which clears m_sqlObject
            // and m_isLoaded, so the supplied object has to be stored after this call, not before.
            base.CopyFrom(objRef);
            this.m_dependencyType = dependencyType;
            this.m_objectType = itemClass;
            this.SetInnerSqlObject(sqlObject);
            // A supplied object counts as loaded, so FindObjectInDB will not query the metadata
            // for this dependency.
            if (sqlObject != null)
            {
                this.m_isLoaded = true;
            }
        }

        internal List<string> Aliases
        {
            get
            {
                return this.m_aliases;
            }
        }

        public ColumnDependencyList Columns
        {
            get
            {
                return this.m_columns;
            }
        }

        public DependencyType DependencyType
        {
            get
            {
                return this.m_dependencyType;
            }

            set
            {
                // Flags only accumulate here; SetDependencyType is the way to replace them.
                this.m_dependencyType |= value;
                ItemClass itemClass = TypeConvertHelper.DependencyType2ItemClass(value);
                // If the new kind's item class overlaps the current mask the mask is narrowed to
                // the overlap, otherwise the class is added: a mask A|B given B becomes B, a mask
                // A given C becomes A|C. Going through ObjectType lets a narrowing that excludes
                // the resolved object drop the cache.
                if ((this.m_objectType & itemClass) != 0)
                {
                    this.ObjectType &= itemClass;
                }
                else
                {
                    this.ObjectType |= itemClass;
                }
            }
        }

        internal bool DetectedSchema
        {
            get
            {
                return this.m_detectedSchema;
            }

            set
            {
                this.m_detectedSchema = value;
            }
        }

        protected internal bool IsLoaded
        {
            get
            {
                return this.m_isLoaded;
            }

            set
            {
                this.m_isLoaded = value;
            }
        }

        public bool IsSystemObject
        {
            get
            {
                return this.m_isSystemObject;
            }

            set
            {
                this.m_isSystemObject = value;
            }
        }

        internal long Level
        {
            get
            {
                return this.m_level;
            }

            set
            {
                this.m_level = value;
            }
        }

        public int ObjectId
        {
            get
            {
                // Triggers the lazy lookup; -1 means nothing was found or there was no metadata to
                // search. The object's Id is cast to int.
                this.FindObjectInDB();
                if (this.m_sqlObject != null)
                {
                    return (int)this.m_sqlObject.ObjectId.Id;
                }
                return -1;
            }
        }

        public ItemClass ObjectType
        {
            get
            {
                return this.m_objectType;
            }

            set
            {
                // Only a resolved object can be invalidated: if its class shares no bit with the
                // new mask, the cached object and hash are dropped so the next lookup searches
                // with the new classes.
                if (this.m_sqlObject != null)
                {
                    ItemClass sqlItemClass = TypeConvertHelper.SqlObjClass2ItemClass(this.m_sqlObject.ObjectClass);
                    if ((sqlItemClass & value) == 0)
                    {
                        this.DropCache();
                    }
                }
                this.m_objectType = value;
            }
        }

        public override string SchemaName
        {
            get
            {
                // For item classes without a schema the schema is reported as "*", while
                // InternalSchemaName still gives the stored text that equality and hashing use.
                if (TypeConvertHelper.AllowSchema(this.m_objectType))
                {
                    return this.m_names[SchemaNameIndex];
                }
                return "*";
            }
        }

        public ISqlObject ScripterSqlObject
        {
            get
            {
                // Resolves on first use, so the result is null when nothing matched.
                this.FindObjectInDB();
                return this.m_sqlObject;
            }
        }

        internal TemporaryType TemporaryObjectType
        {
            get
            {
                return this.m_temporaryObjectType;
            }

            set
            {
                this.m_temporaryObjectType = value;
            }
        }

        public bool Equals(Dependency other)
        {
            // Compares the four name parts through the database's IdComparer; columns, aliases and
            // flags play no part.
            return base.IdComparer.Equals(this, other);
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            // Unlike ObjectRef.ToString, the schema is written as [*] for classes without one.
            // Leading empty parts are skipped but inner ones leave an empty slot: server "",
            // database "d", schema "", object "o" gives "[d]..[o]", or "[d].[*].[o]" when no
            // schema is allowed.
            for (int i = 0; i < ColumnNameIndex; i++)
            {
                if (string.IsNullOrEmpty(this.m_names[i]) && (builder.Length <= 0))
                {
                    continue;
                }
                if (builder.Length > 0)
                {
                    builder.Append(".");
                }
                if ((i == 2) && !TypeConvertHelper.AllowSchema(this.m_objectType))
                {
                    builder.Append(QuoteString("*", QuoteType.SquareBracket));
                }
                else
                {
                    builder.Append(QuoteString(this.m_names[i], QuoteType.SquareBracket));
                }
            }
            return builder.ToString();
        }

        protected override void DropCache()
        {
            // Clearing the resolved object along with the hash makes the next FindObjectInDB query
            // again.
            base.DropCache();
            this.m_sqlObject = null;
            this.m_isLoaded = false;
        }

        protected virtual void FindObjectInDB()
        {
            // Runs at most once until DropCache, because m_isLoaded is set after every completed
            // search, even one that found nothing.
            if (!this.m_isLoaded && (this.m_sqlObject == null) && ((this.m_dbInfo != null) && (this.m_dbInfo.Metadata != null)))
            {
                DatabaseInfo info = this.m_dbInfo;
                if ((this.m_dbInfo != null) && (this.m_dbInfo.ServerParser != null))
                {
                    // With a server parser, the database this reference names is looked up among
                    // the connected ones; without one, the reference's own DatabaseInfo is
                    // searched.
                    info = this.m_dbInfo.ServerParser.ConnectedDatabases.GetDatabaseByName(base.ServerName, this.DatabaseName);
                }
                if (info != null)
                {
                    SqlObjClass objectType = TypeConvertHelper.ItemClass2SqlObjClass(this.m_objectType);
                    // Adds the schema class to the search mask unless the mask already covers all
                    // classes.
                    if (objectType != SqlObjClass.All)
                    {
                        objectType |= SqlObjClass.Schema;
                    }
                    ISqlObject sqlObj = null;
                    // A schema-qualified search comes first, then a search by object name alone.
                    if (TypeConvertHelper.AllowSchema(this.m_objectType))
                    {
                        sqlObj = info.GetObject(objectType, this.SchemaName, this.ObjectName);
                    }
                    if (sqlObj == null)
                    {
                        sqlObj = info.GetObject(objectType, this.ObjectName);
                    }
                    if (sqlObj != null)
                    {
                        // The found object's real class replaces the guessed mask, written to the
                        // field so the cache is not dropped.
                        this.m_objectType = TypeConvertHelper.SqlObjClass2ItemClass(sqlObj.ObjectClass);
                    }
                    this.SetInnerSqlObject(sqlObj);
                    this.m_isLoaded = true;
                }
            }
        }

        internal void AddAlias(string newAlias)
        {
            // Duplicates under the database's case rule are ignored, so "A" and "a" are one alias
            // when case-insensitive.
            foreach (string existing in this.m_aliases)
            {
                if (base.IdComparer.CompareString(existing, newAlias))
                {
                    return;
                }
            }
            this.m_aliases.Add(newAlias);
        }

        internal virtual bool ExistsColumn(string columnName)
        {
            this.FindObjectInDB();
            ITabledObject tabledObject = null;
            // For a synonym the columns come from the object it points to.
            Sql2005Synonym synonymObj = this.m_sqlObject as Sql2005Synonym;
            if (synonymObj != null)
            {
                tabledObject = this.FindSynonymObject(synonymObj) as ITabledObject;
            }
            else
            {
                tabledObject = this.m_sqlObject as ITabledObject;
            }
            if (tabledObject != null)
            {
                // The caller passes a bare name; it is bracket-quoted, "a]b" becoming "[a]]b]",
                // before being compared with each column's QualifiedName. No resolvable tabled
                // object gives false.
                columnName = QuoteString(columnName, QuoteType.SquareBracket);
                foreach (SqlColumn column in tabledObject.Columns)
                {
                    if (base.IdComparer.CompareString(column.QualifiedName, columnName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        internal bool HaveAlias(string alias)
        {
            foreach (string existing in this.m_aliases)
            {
                if (base.IdComparer.CompareString(alias, existing))
                {
                    return true;
                }
            }
            return false;
        }

        internal bool IsColumnDependency()
        {
            // Zero flags also count as a column dependency.
            return this.DependencyType == 0 || this.DependencyType == DependencyType.columnDependency;
        }

        internal void Join(Dependency other)
        {
            // Same narrow-or-widen rule as the DependencyType setter, but written to the fields so
            // the resolved object is kept; columns and aliases are appended without duplicate
            // checks.
            this.m_dependencyType |= other.DependencyType;
            if ((this.m_objectType & other.m_objectType) != 0)
            {
                this.m_objectType &= other.m_objectType;
            }
            else
            {
                this.m_objectType |= other.m_objectType;
            }
            this.m_columns.AddRange(other.m_columns);
            this.m_aliases.AddRange(other.m_aliases);
        }

        internal void SetDependencyType(DependencyType value)
        {
            // Replaces the flags, unlike the DependencyType setter which ORs them in, and leaves
            // ObjectType alone.
            this.m_dependencyType = value;
        }

        private ISqlObject FindSynonymObject(Sql2005Synonym synonymObj)
        {
            DatabaseInfo info = this.m_dbInfo;
            ISqlObject foundObject = null;
            // Returns null when the synonym has no base name or a needed database is not
            // connected.
            if (!string.IsNullOrEmpty(synonymObj.BaseObjectName))
            {
                if ((this.m_dbInfo != null) && (this.m_dbInfo.ServerParser != null))
                {
                    info = this.m_dbInfo.ServerParser.ConnectedDatabases.GetDatabaseByName(base.ServerName, this.DatabaseName);
                }
                if (info == null)
                {
                    return foundObject;
                }
                // The base name is parsed with this database's defaults, then its own database
                // name picks the database to search, so a synonym into another database resolves
                // there.
                ObjectRef objRef = info.CreateObjectRefWithDefault(synonymObj.BaseObjectName);
                if ((this.m_dbInfo != null) && (this.m_dbInfo.ServerParser != null))
                {
                    info = this.m_dbInfo.ServerParser.ConnectedDatabases.GetDatabaseByName(base.ServerName, objRef.DatabaseName);
                }
                if (info != null)
                {
                    // Tables, views and functions are searched, schema-qualified first, then by
                    // name alone.
                    SqlObjClass objectType = SqlObjClass.Table | SqlObjClass.View | SqlObjClass.Function;
                    foundObject = info.GetObject(objectType, objRef.SchemaName, objRef.ObjectName);
                    if (foundObject == null)
                    {
                        foundObject = info.GetObject(objectType, objRef.ObjectName);
                    }
                }
            }
            return foundObject;
        }

        private void SetInnerSqlObject(ISqlObject sqlObj)
        {
            this.m_sqlObject = sqlObj;
        }
    }
}
