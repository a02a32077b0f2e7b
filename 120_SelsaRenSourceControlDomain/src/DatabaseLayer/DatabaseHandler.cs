/*
 * Provides the data-access entry points for linked databases. Change-log and object-status reads
 * build parameterised SELECTs against three-part table names in the framework database, run them
 * over the current session's connection, and on failure log the error and return an empty list.
 * Creating, upgrading and deleting the framework are passed to Framework.Model inside transaction
 * scopes that suppress any ambient transaction. The check-out helpers set flags and the database
 * user on an already loaded object row, then save it.
 */
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.UI;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables;
using SelsaRen.SourceControl.Domain.Properties;
using SelsaRen.SourceControl.Domain.Util;
using Dapper;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Transactions;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer
{
    public static class DatabaseHandler
    {
        #region Apply

        public static SyncResult Apply(IEnumerable<string> files, SelsaRen.Common.Scripting.IScripting scripter,
            SelsaRen.Common.Scripting.IScripting repository, Diff.Engine.Options.Options options)
        {
            // The file sequence is materialised to a list, and the options are wrapped in a Filter
            // before the sync script is generated.
            return DiffEngine.GenerateSyncScript(scripter, files.ToList(), new Filter(options), repository);
        }

        #endregion

        #region Changelog

        /// <summary>
        /// An empty result can mean either no matching rows or a failed query, which is logged.
        /// Passing a null sqlObject returns every log row for the current database.
        /// </summary>
        public static List<Framework.Tables.ChangeLog> GetChangeLogs(
            Options.LinkDatabaseInfo dbInfo, Common.SQLObject sqlObject = null)
        {
            var changeLogs = new List<Framework.Tables.ChangeLog>();
            var parameters = new DynamicParameters();
            // CreateSqlForViewLogs adds its parameters to this same DynamicParameters instance, so
            // the SQL text and its parameters must be built together before the query runs.
            var sqlForViewLogs = CreateSqlForViewLogs(dbInfo, parameters, sqlObject);
            try
            {
                var currentServerAndDb = dbInfo.DatabaseInfo.CurrentSession;
                changeLogs = new SqlConnection(currentServerAndDb.ConnectionString)
                    .Query<Framework.Tables.ChangeLog>(sqlForViewLogs, parameters)
                    .ToList();
            }
            catch (Exception e)
            {
                AddinLogger.Instance.Exception(e);
            }

            return changeLogs;
        }

        private static string CreateSqlForViewLogs(Options.LinkDatabaseInfo dbInfo, DynamicParameters parameters,
            Common.SQLObject sqlObject = null)
        {
            // The table is addressed by a three-part name of framework database, shared schema and
            // log table. This lets the query run from whatever database the current session points
            // at.
            string tableName = dbInfo.DatabaseInfo.FrameworkDatabaseName + "." + SQLStrings.SHARED_SCHEMA_NAME + "." +
                               SQLStrings.SHARED_LOG_TABLE_NAME;
            var database = dbInfo.DatabaseInfo.CurrentSession?.DatabaseName;
            // "1=1" keeps the WHERE clause valid when there is no name filter, so every later
            // filter can add " AND ...". For example, with a null sqlObject the clause becomes
            // "1=1 AND" followed by the database-name filter.
            string where = "1=1";
            if (!string.IsNullOrEmpty(sqlObject?.Name))
            {
                where = SQLStrings.COL_OBJNAME + " = @ObjectName";
                parameters.Add("ObjectName", sqlObject.Name);
            }

            // SqlObjClass.All means no type filter. Otherwise the class's full name is compared
            // after UPPER, so case in that name does not matter.
            if (sqlObject != null && sqlObject.Type != SelsaRen.Common.Scripting.SqlObjClass.All)
            {
                where += " AND " + SQLStrings.COL_OBJTYPE + " = UPPER(@ObjectType)";
                parameters.Add("ObjectType",
                    SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(sqlObject.Type));
            }

            if (!string.IsNullOrEmpty(sqlObject?.Schema))
            {
                where += " AND " + SQLStrings.COL_SCHEMANAME + " = @SchemaName";
                parameters.Add("SchemaName", sqlObject.Schema);
            }

            string dbWhere = SQLStrings.COL_DATABASENAME + " = @DatabaseName";
            // With no current database name the filter uses an empty string, which matches only
            // rows whose database name is empty.
            parameters.Add("DatabaseName", database ?? string.Empty);
            return "SELECT PostTime, DatabaseUser, SchemaName, ObjectName, ObjectType, TSQL " +
                   "FROM " + tableName + " " +
                   "WHERE " + where + " AND " + dbWhere;
        }

        #endregion ChangeLog

        #region Framework

        #region Create

        public static void CreateSQLFramework(Options.LinkDatabaseInfo linkDatabaseInfo)
        {
            // Suppress runs the creation outside any caller's ambient transaction. The same
            // pattern is used by DeleteSQLFramework and UpgradeSQLFramework.
            using var ts = new TransactionScope(TransactionScopeOption.Suppress);
            DatabaseLayer.Framework.Framework.Model(linkDatabaseInfo).Create();
            ts.Complete();
        }

        #endregion

        #region Model

        public static List<Framework.Tables.Objects> GetObjectsStatus(
            Options.LinkDatabaseInfo dbInfo)
        {
            List<Framework.Tables.Objects> listForObjectsStatus =
                new List<Framework.Tables.Objects>();
            // Despite its name, this holds the framework database name, which is the first part of
            // the three-part table name.
            string objectsSchemaName = dbInfo.DatabaseInfo.FrameworkDatabaseName;

            string database = dbInfo.DatabaseInfo.ServerAndDb.Database;
            string tableName = objectsSchemaName + "." + SQLStrings.SHARED_SCHEMA_NAME + "." +
                               SQLStrings.SHARED_OBJECTS_TABLE_NAME;

            // The database name is resolved to an ID on the server by DB_ID. An unknown name
            // yields NULL, so no rows match and the list comes back empty.
            string insertStatement = @"SELECT *
									FROM " + tableName + @" 
									WHERE DatabaseID = DB_ID(@Database)";
            try
            {

                var currentServerAndDb = dbInfo.DatabaseInfo.CurrentSession;
                // The filter uses ServerAndDb.Database, but the connection string comes from
                // CurrentSession.
                listForObjectsStatus =
                    new SqlConnection(currentServerAndDb.ConnectionString)
                        .Query<Framework.Tables.Objects>(insertStatement, new { Database = database ?? string.Empty })
                        .ToList();
            }
            catch (Exception e)
            {
                AddinLogger.Instance.Exception(e);
            }

            return listForObjectsStatus;
        }

        #endregion

        #region Delete

        public static void DeleteSQLFramework(Options.LinkDatabaseInfo linkDatabaseInfo)
        {
            using var ts = new TransactionScope(TransactionScopeOption.Suppress);
            Framework.Framework.Model(linkDatabaseInfo).Delete();
            ts.Complete();
        }

        #endregion Delete

        #region IsDatabaseLinkedByOtherUser

        public static DatabaseModel? IsDatabaseLinkedByOtherUser(MsSQLConnectionInfo currentSession)
        {
            return Framework.Framework.IsDatabaseLinked(currentSession);
        }

        /// <summary>
        /// An empty databaseUser means nobody holds the object, so the answer is false. Otherwise
        /// the names are compared ignoring case, so "Dev" and "dev" count as the same user.
        /// </summary>
        public static bool IsOtherUser(MsSQLConnectionInfo currentSession, string databaseUser)
        {
            if (string.IsNullOrEmpty(databaseUser))
                return false;

            return string.Compare(currentSession.DisplayName, databaseUser, StringComparison.OrdinalIgnoreCase) != 0;
        }

        #endregion

        #region Upgrade

        public static void UpgradeSQLFramework(Options.LinkDatabaseInfo linkDatabaseInfo)
        {
            using var ts = new TransactionScope(TransactionScopeOption.Suppress);
            Framework.Framework.Model(linkDatabaseInfo).Upgrade();
            ts.Complete();
        }

        #endregion Upgrade

        #region Statuses

        public static bool SQLFrameworkNeedsToUpgrade(Options.LinkDatabaseInfo linkDatabaseInfo)
        {
            return Framework.Framework.Model(linkDatabaseInfo).NeedsToUpgrade();
        }
        #endregion Statuses

        #region Permissions

        public static PermissionInfo GetPermissionInfo(MsSQLConnectionInfo currentSession, bool upgrade = false)
        {
            // The shared-model message depends on the upgrade flag, but the dedicated-model
            // message is always the plain permission message. The two function members are handed
            // over as delegates, so they run only when the consumer calls them.
            return new PermissionInfo
            {
                MissingPermissionsMessageSharedModel = upgrade
                    ? Framework.FrameworkShared.GetUpgradePermissionMessage(currentSession)
                    : Framework.FrameworkShared.GetPermissionMessage(currentSession),
                MissingPermissionsMessageDedicatedModel =
                    Framework.FrameworkDedicated.GetPermissionMessage(currentSession),
                CanCreateFrameworkDatabase = CanCreateFrameworkDatabase,
                GetFrameworkDatabaseName = Framework.FrameworkShared.GetFrameworkDatabaseName
            };
        }



        /// <summary>
        /// Creation is allowed when the server has no framework database yet, or when the existing
        /// one has exactly the requested name (case-sensitive ==).
        /// </summary>
        private static bool CanCreateFrameworkDatabase(string frameworkDatabaseName, MsSQLConnectionInfo currentSession)
        {
            var existingFrameworkDatabaseName =
                Framework.FrameworkShared.GetFrameworkDatabaseName(currentSession);
            return string.IsNullOrEmpty(existingFrameworkDatabaseName) ||
                   existingFrameworkDatabaseName == frameworkDatabaseName;
        }
        #endregion Permissions

        public static void DeleteTempFolder()
        {
            IOHelper.DeleteDirectory(FileUtility.TempFolder);
        }

        #endregion Framework

        /// <summary>
        /// Any exception, not only a SqlException, is reported as false. The connection is disposed
        /// as soon as the method returns.
        /// </summary>
        public static bool IsDatabaseAccessible(MsSQLConnectionInfo currentSession)
        {
            try
            {
                using var conn = new SqlConnection(currentSession.ConnectionString);
                conn.Open();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool IsDatabaseLinked(MsSQLConnectionInfo currentSession)
        {
            // A null session counts as not linked.
            return currentSession?.GetLinkInfo() != null;
        }

        public static void UndoCheckOutAndLock(DatabaseInfo databaseInfo, Framework.Tables.Objects objectLoaded)
        {
            objectLoaded.IsCheckedOut = false;
            objectLoaded.IsLocked = false;

            // Both flags are cleared. The current user stays recorded only if the object still has
            // edits, otherwise the user is emptied so the object shows as free.
            objectLoaded.DatabaseUser = objectLoaded.IsEdited ? databaseInfo.CurrentSession.DisplayName : string.Empty;

            objectLoaded.Save(databaseInfo);
        }

        /// <summary>
        /// Only the check-out flag is set here. IsLocked keeps whatever value it already had.
        /// </summary>
        public static void CheckOut(Framework.Tables.Objects objectLoaded, DatabaseInfo databaseInfo)
        {
            objectLoaded.IsCheckedOut = true;
            objectLoaded.DatabaseUser = databaseInfo.CurrentSession.DisplayName;
            objectLoaded.Save(databaseInfo);
        }

        public static void CheckOutAndLock(Framework.Tables.Objects objectLoaded, DatabaseInfo databaseInfo)
        {
            objectLoaded.IsCheckedOut = true;
            objectLoaded.IsLocked = true;
            objectLoaded.DatabaseUser = databaseInfo.CurrentSession.DisplayName;
            objectLoaded.Save(databaseInfo);
        }
    }
}
