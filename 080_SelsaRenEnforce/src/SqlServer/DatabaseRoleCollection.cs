/*
 * Holds the DatabaseRole wrappers of one database, optionally filling itself from the database
 * scripter's Roles and keeping only entries whose ObjectClass is Role.
 */
using System.Data.Common;

using SelsaRen.Common.Scripting;
using RuledObjectBase = SelsaRen.Enforce.SqlMetaData.RuledObjectBase;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Container for database user-defined roles
    /// </summary>
    public sealed class DatabaseRoleCollection : SqlObjectsBase<DatabaseRole>
    {
        public DatabaseRole ActiveRole
        {
            get;
            set;
        }


        internal DatabaseRoleCollection(Database aDatabase, bool populateFromDatabase)
        {
            this.Parent = aDatabase;

            // When populateFromDatabase is false, the collection starts empty with only Parent
            // set.
            if (populateFromDatabase)
            foreach (Sql2005Role role in aDatabase.Scripter.Roles)
                if (role.ObjectClass == SqlObjClass.Role)
                    this.Add(new DatabaseRole(role, aDatabase));
        }
        //-------------------------------------------------------------------
        public Database Parent { get; }

    }
}
