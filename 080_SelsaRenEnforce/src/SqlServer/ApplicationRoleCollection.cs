/*
 * Builds the database's application role list from the scripter's role metadata.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Application role collection
    /// </summary>
    public sealed class ApplicationRoleCollection : SqlObjectsBase<ApplicationRole>
    {
        internal ApplicationRoleCollection(Database db)
        {
            this.Parent = db;

            // Roles of other object classes are skipped. Each kept role is wrapped with the same
            // database.
            foreach (Sql2005Role r in db.Scripter.Roles)
                if (r.ObjectClass == SqlObjClass.AppRole)
                    this.Add(new ApplicationRole(r, db));
        }

        /// <summary>
        /// Parent
        /// </summary>
        public Database Parent { get; }
    }
}
