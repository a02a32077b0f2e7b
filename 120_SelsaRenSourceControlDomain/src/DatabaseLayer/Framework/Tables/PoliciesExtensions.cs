/*
 * Reads and writes the current database's Policies row in the framework database.
 */
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SC.Enums;
using System.Linq;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables
{
    public static class PoliciesExtensions
    {
        public static void Save(this Policies policies, DatabaseInfo databaseInfo)
        {
            // The select decides whether to insert or update, and policies supplies every column
            // parameter.
            string upsertSql = FrameworkPoco<Policies>.GetInsertOrUpdateScript(databaseInfo.CurrentSession, policies.DatabaseID, databaseInfo.FrameworkDatabaseName);
            upsertSql.Execute(databaseInfo.CurrentSession, databaseInfo.FrameworkDatabaseName, policies);
        }

        /// <summary>
        /// Returns the row whose DatabaseID equals the session's. When none exists it returns a new
        /// Policies with every flag false and DatabaseID 0.
        /// </summary>
        public static Policies GetSharedPolicy(this DatabaseInfo currentSession)
        {
            var query = FrameworkPoco<Policies>.GetSelectScript(currentSession.DatabaseId);
            var allPolicies = query.Query<Policies>(currentSession.CurrentSession, currentSession.FrameworkDatabaseName, currentSession.DatabaseId).ToList();
            return allPolicies.FirstOrDefault(p => p.DatabaseID == currentSession.DatabaseId) ?? new Policies();
        }
    }
}
