/*
 * Wraps a user-defined table type. Some values come from a scripter Sql2008Type that reports
 * IsTableType, and others from an SMO UserDefinedTableType found by name and schema on first use
 * and then cached. Collation, create date, id and nullability are read from the scripter object.
 * Schema ownership, the user-defined flag, the last-modified date and the maximum length come from
 * SMO. The internal Table property presents the type's table shape as a Table wrapper, built
 * lazily from TableTypeObject. The collection takes from the database's scripter data types only
 * those that are Sql2008Type table types.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;
using System;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// 
    /// </summary>
    public sealed class UserDefinedTableType : SchemaSqlObject, IScriptable
    {
        /// <summary>
        /// Set only in the constructor.
        /// </summary>
        readonly int precision;

        Microsoft.SqlServer.Management.Smo.UserDefinedTableType smoDT;
        Table table;

        /// <summary>
        /// 
        /// </summary>
        internal UserDefinedTableType(Sql2008Type obj, Database db) : base(db, obj)
        {
            ScripterType = obj;
            // Derived once, at construction, by the same DataType.GetPrecisionFromDataType call
            // that UserDefinedDataType uses.
            precision = DataType.GetPrecisionFromDataType(obj.NativeType, obj.Precision);
        }

        /// <summary>
        /// 
        /// </summary>
        public string Collation
        {
            get 
            {
                // CollationName is read through the Sql2005Type view of the scripter type.
                return (ScripterType as Sql2005Type).CollationName;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public DateTime CreateDate
        {
            get { return ScripterType.CreateDate; }
        }

        /// <summary>
        /// 
        /// </summary>
        public int ID
        {
            get { return ScripterType.Id; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsSchemaOwned
        {
            get
            {
                // On servers older than SQL Server 2005 this returns false without touching SMO.
                // The remaining SMO-backed properties make no such version check.
                if (!Parent.Parent.IsSql2005OrGreater) return false;
                return SmoDT.IsSchemaOwned;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsUserDefined
        {
            get
            {
                return SmoDT.IsUserDefined;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public DateTime LastModified
        {
            get
            {
                return SmoDT.DateLastModified;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public short MaxLength
        {
            get
            {
                return SmoDT.MaxLength;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool Nullable
        {
            get { return ScripterType.AllowNulls; }
        }

        /// <summary>
        /// 
        /// </summary>
        protected override RuledObjectBase ParentSqlObject
        {
            get { return Database; }
        }

        internal Sql2008Type ScripterType
        {
            get;
            private set;
        }

        internal Microsoft.SqlServer.Management.Smo.UserDefinedTableType SmoDT
        {
            get
            {
                if (smoDT == null)
                {
                    // Indexed by name and then schema name. A null result is not kept, so the next
                    // read looks it up again.
                    smoDT = Database.SmoDatabase.UserDefinedTableTypes[ScripterType.Name, ScripterType.SchemaName];
                }
                return smoDT;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get
            {
                return SqlObjectTypeScope.UserDefinedTableType;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        internal Table Table
        {
            get
            {
                if (table == null)
                {
                    // Built once, from the scripter's TableTypeObject and the owning database, and
                    // reused afterwards.
                    table = new Table(ScripterType.TableTypeObject, Database);
                }
                return table;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string Script()
        {
            return GetDdlScript(ScripterType);
        }
    }

    /// <summary>
    /// 
    /// </summary>
    public sealed class UserDefinedTableTypeCollection : SqlObjectsBase<UserDefinedTableType>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="aDatabase"></param>
        internal UserDefinedTableTypeCollection(Database aDatabase)
        {
            Parent = aDatabase;

            // Walks the same scripter data type list as UserDefinedDataTypeCollection but keeps
            // the opposite subset.
            foreach (Sql2005Type scripterType in aDatabase.Scripter.DataTypes)
            {
                // Entries that are not Sql2008Type cannot be table types, so they are skipped.
                if (!(scripterType is Sql2008Type)) continue;

                // Only table types are wrapped; these are the same entries that
                // UserDefinedDataTypeCollection skips.
                if ((scripterType as Sql2008Type).IsTableType)
                {
                    Add(new UserDefinedTableType(scripterType as Sql2008Type, aDatabase));
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UserDefinedTableType ActiveUserDefinedTableType
        {
            // The constructor never assigns this; it stays null until a caller sets it.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Database Parent
        {
            get;
            private set;
        }
    }
}
