using System;

using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

using SMO = Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Foreign key
    /// </summary>
    public sealed class ForeignKey : DatabaseSubObject, IScriptable
    {
        /// <summary>
        /// Columns
        /// </summary>
        private ForeignKeyColumnCollection columns;

        /// <summary>
        /// Extended properties
        /// </summary>
        private ExtendedPropertyCollection extendedProperties;

        /// <summary>
        /// Referenced key
        /// </summary>
        private Index referencedKey;

        /// <summary>
        /// Referenced table
        /// </summary>
        private Table referencedTable;

        /// <summary>
        /// Smo foreign key
        /// </summary>
        private SMO.ForeignKey smoFK;
        /// <summary>
        /// Creates a new instance of the ForeignKey
        /// </summary>
        /// <param name="fk">Scripter foreign key</param>
        /// <param name="aParent">Parent table</param>
        internal ForeignKey(SqlForeignKey fk, Table aParent) : base(aParent.Database, fk)
        {
            // Parent must be set before any lazy property runs, because those properties reach the
            // table and database through it.
            Parent = aParent;
            ScripterForeignKey = fk;
        }

        /// <summary>
        /// Columns
        /// </summary>
        public ForeignKeyColumnCollection Columns
        {
            get
            {
                // Column wrappers are created once, on first access, from the scripter's FK column
                // list.
                if (columns == null)
                    columns = new ForeignKeyColumnCollection(this);
                return columns;
            }
        }

        /// <summary>
        /// Create date
        /// </summary>
        public DateTime CreateDate
        {
            // Dates, actions, IsChecked and IsSystemNamed come from SMO, while ID, enabled state
            // and replication come from the scripter object.
            get { return SmoForeignKey.CreateDate; }
        }

        /// <summary>
        /// Date modified
        /// </summary>
        public DateTime DateLastModified
        {
            get { return SmoForeignKey.DateLastModified; }
        }

        /// <summary>
        /// Delete action
        /// </summary>
        public ForeignKeyAction DeleteAction
        {
            get { return (ForeignKeyAction)SmoForeignKey.DeleteAction; }
        }

        /// <summary>
        /// Extended properties
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                if (extendedProperties == null)
                    extendedProperties = new ExtendedPropertyCollection(ScripterForeignKey, this, "CONSTRAINT");
                return extendedProperties;
            }
        }

        /// <summary>
        /// Property ID
        /// </summary>
        public int ID
        {
            get { return ScripterForeignKey.Id; }
        }

        /// <summary>
        /// Flag if is checked
        /// </summary>
        public bool IsChecked
        {
            get { return SmoForeignKey.IsChecked; }
        }

        /// <summary>
        /// Flag if is enabled
        /// </summary>
        public bool IsEnabled
        {
            // The scripter stores a disabled flag, so enabled is its negation.
            get { return !ScripterForeignKey.IsDisabled; }
        }

        /// <summary>
        /// Flag if name is system named
        /// </summary>
        public bool IsSystemNamed
        {
            get { return SmoForeignKey.IsSystemNamed; }
        }

        /// <summary>
        /// Flag if not for replication
        /// </summary>
        public bool NotForReplication
        {
            get { return ScripterForeignKey.NotForReplication; }
        }

        /// <summary>
        /// Parent table
        /// </summary>
        public Table Parent { get; }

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
        /// Referenced primary or unique key
        /// </summary>
        public Index ReferencedKey
        {
            get
            {
                // A null result is not cached: if no index matches, the search runs again on every
                // call.
                if (referencedKey == null)
                {
                    foreach (Index ind in ReferencedTable.Indexes)
                    {
                        // NOTE: the SMO has most indexed primary key after key gen, while before key generation 
                        // we should compare ids
                        if (ind.ScripterConstraint.Id == ScripterForeignKey.RefKeyId)
                        {
                            referencedKey = ind;
                            break;
                        }
                    }
                }

                return referencedKey;
            }
        }

        /// <summary>
        /// Referenced table
        /// </summary>
        public Table ReferencedTable
        {
            get
            {
                if (referencedTable == null)
                {
                    // Searches the parent database's tables by scripter-table identity (reference
                    // equality unless the operator is overloaded); no match leaves the value null.
                    foreach (Table t in Parent.Parent.Tables)
                    {
                        if (ScripterForeignKey.RefTable == t.ScripterTable)
                        {
                            referencedTable = t;
                            break;
                        }
                    }
                }

                return referencedTable;
            }
        }

        /// <summary>
        /// Name of the schema belonging to the referenced table
        /// </summary>
        public String ReferencedTableSchema
        {
            // Throws NullReferenceException when the referenced table is not among the database's
            // tables.
            get { return ReferencedTable.Schema; }
        }

        /// <summary>
        /// Scripter foreign key
        /// </summary>
        internal SqlForeignKey ScripterForeignKey { get; }

        /// <summary>
        /// SMO foreign key
        /// </summary>
        internal SMO.ForeignKey SmoForeignKey
        {
            get
            {
                if (smoFK == null)
                {
                    // Looked up by the key name in the parent table's SMO collection; the result
                    // is cached only when non-null.
                    smoFK = Parent.SmoTable.ForeignKeys[Name];
                }

                return smoFK;
            }
        }

        /// <summary>
        /// Sql object type
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.ForeignKey; }
        }

        /// <summary>
        /// Update action
        /// </summary>
        public ForeignKeyAction UpdateAction
        {
            get { return (ForeignKeyAction)SmoForeignKey.UpdateAction; }
        }

        #region IScriptable Members

        /// <summary>
        /// Script creation
        /// </summary>
        /// <returns>Script</returns>
        public string Script()
        {
            // Scripting uses the scripter object, not SMO, so no SMO connection is needed.
            ScripterForeignKey.ScriptCreate(out string script);
            return script;
        }

        #endregion IScriptable
    }

}
