/*
 * Base class for objects that belong to one database. Every constructor passes database.Server to
 * the SqlServerSubObject base, together with a name, a qualified name, a scripter object, a
 * sub-object or an SMO named object, and then stores the database. Both Parent and ParentSqlObject
 * return that database. Because a base constructor runs before the derived constructor body,
 * Database is still null while the base constructor is running.
 */
using SelsaRen.Common.Scripting;
using RuledObjectBase = SelsaRen.Enforce.SqlMetaData.RuledObjectBase;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Serves as a base class for database castable and user-defined objects
    /// </summary>
    public abstract class DatabaseSubObject : SqlServerSubObject
    {
        //---------------------------------------------------------------
        public Database Parent { get { return this.Database; } }
        //-------------------------------------------------------------------
        protected override RuledObjectBase ParentSqlObject { get { return this.Database; } }


        public readonly Database Database;

        /// <summary>
        /// database is dereferenced in the base call, so a null database throws before any base
        /// initialisation takes place.
        /// </summary>
        public DatabaseSubObject(Database database, string  n)
            : base(database.Server, n)
        {
            // This readonly field can be assigned only in these constructors.
            this.Database = database;
        }

        internal DatabaseSubObject(Database database, string n, string qn)
            : base(database.Server, n, qn)
        {
            this.Database = database;
        }

        internal DatabaseSubObject(Database database, ISqlObject obj)
            : base(database.Server, obj)
        {
            this.Database = database;
        }
        internal DatabaseSubObject(Database database, SqlSubObject obj)
            : base(database.Server, obj)
        {
            this.Database = database;
        }
        internal DatabaseSubObject(Database database,
            Microsoft.SqlServer.Management.Smo.NamedSmoObject obj)
            : base(database.Server, obj)
        {
            this.Database = database;
        }
        //-------------------------------------------------------------------
    }
}
