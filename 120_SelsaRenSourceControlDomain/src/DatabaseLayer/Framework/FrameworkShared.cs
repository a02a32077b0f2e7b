/*
 * Manages the shared framework model, where framework objects sit in a separate framework database
 * and each linked database is recorded there by its database ID. Create makes that database when
 * needed, adds the framework objects and DDL trigger, then inserts a user mapping and the list of
 * scripted objects. If any of these steps fails, it drops the database only if it made it. Delete
 * and Upgrade run scripts tailored to the server version through FormatScriptByServerVersion. The
 * static checks return a permission message read from a scalar script, chosen by cloud or
 * on-premises server and by whether a framework database already exists.
 */
#region - Using -

using System;
using System.Data;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Properties;
using SelsaRen.SourceControl.Domain.Util;

#endregion

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework
{
	/// <summary>
	/// This class is derived from Framework abstract class and implements all of its methods
	/// Its instance is created in DatabaseModel depending on which type was chosen to be linked to - shared or dedicated
	/// </summary>
	public class FrameworkShared : Framework
	{
		#region - Constructor -

		/// <summary>
		/// Default class constructor
		/// </summary>
		/// <param name="linkDatabaseInfo"></param>
		public FrameworkShared(LinkDatabaseInfo linkDatabaseInfo)
			: base(linkDatabaseInfo)
		{
		}

		#endregion

		#region - Public methods -

		/// <summary>
		/// Method for creating framework shared mode
		/// </summary>
		public override void Create()
		{
			//creates framework MetaData database
			var isDatabaseCreated = CreateFrameworkDatabase(LinkDatabaseInfo.DatabaseInfo);
			//Create all framework objects in the database which name contains SelsaRen_SourceControl
			
			try
			{
				// When framework objects already exist, as for a second database linked to the
				// same framework database, only the legacy-server function and trigger are added.
				// Otherwise the full object set is created.
				CreateFrameworkObjectsSafe(LinkDatabaseInfo.DatabaseInfo);

				//insert user mapping and objects
				PopulateFrameworkTables(LinkDatabaseInfo);
			}
			catch(Exception exc)
			{   
                AddinLogger.Instance.Exception(exc);                
                // Only a database that this call created is dropped, so an existing framework
                // database used by other links is kept; the exception is then rethrown to the
                // caller.
                DeleteFrameworkDatabase(LinkDatabaseInfo.DatabaseInfo, isDatabaseCreated);
				throw;
			}
		}

		/// <summary>
		/// Deletes the linked framework
		/// </summary>
		public override void Delete()
		{
			var currentSession = LinkDatabaseInfo.DatabaseInfo.CurrentSession;
            var sqlServerVersion = currentSession.GetSQLServerVersion();

			// The format arguments fill the script's placeholders in order: database ID, framework
			// database name, linked database name and local user. The tailored script runs as one
			// transaction.
			string.Format(SQLScripts.DeleteSharedModel,
				currentSession.GetDatabaseID(),
				LinkDatabaseInfo.DatabaseInfo.FrameworkDatabaseName,
				currentSession.DatabaseName,
				Util.Helpers.GetLocalUser())
				.FormatScriptByServerVersion(currentSession).ExecuteTransaction(currentSession);

			// This runs after the transaction. On 2005, 2008 and 2008 R2, CreateTrigger ran the
			// trigger script against the session's own database, so that trigger is dropped there
			// by name.
			DeleteTriggerForLegacyServers(sqlServerVersion, currentSession);
		}

		private static void DeleteTriggerForLegacyServers(SQLServerVersion sqlServerVersion, MsSQLConnectionInfo currentSession)
		{
			if (sqlServerVersion == SQLServerVersion.SQL2005 ||
				sqlServerVersion == SQLServerVersion.SQL2008 ||
				sqlServerVersion == SQLServerVersion.SQL2008R2)
			{
				// Closing brackets in the name are doubled, so a name like a]b becomes [a]]b] and
				// stays one quoted identifier.
				var script = $"USE [{currentSession.DatabaseName?.Replace("]", "]]")}] DROP TRIGGER [SelsaRen_SourceControl_DDLTrigger] ON DATABASE";
				currentSession.ExecuteScript(script, true, false);
			}
		}

        /// <summary>
        /// Get the database name in which the framework database objects exist
        /// </summary>
        /// <param name="currentSession"></param>
        /// <returns></returns>
        public static string GetFrameworkDatabaseName(MsSQLConnectionInfo currentSession)
        {
            // On Amazon the framework objects live in the connected database, so its name is
            // returned without a query. Other servers ask the server, and callers treat an empty
            // result as meaning no framework database exists.
            return currentSession.GetSQLServerVersion() == SQLServerVersion.SQLAmazon
                ? currentSession.DatabaseName
                : Convert.ToString(SQLScripts.GetSQLFrameworkDatabaseName.ExecuteScalar(currentSession));
        }

        /// <summary>
        /// Get the database name in which the framework database objects exist
        /// </summary>
        /// <param name="currentSession"></param>
        /// <returns></returns>
        public static string GetFrameworkDatabaseName(MsSQLConnectionInfo currentSession, string databaseName)
        {
            var sqlServerVersion = currentSession.GetSQLServerVersion();

            // Unlike the one-argument overload, Azure also returns the given name here, so the
            // lookup can target a database other than the session's own.
            return sqlServerVersion == SQLServerVersion.SQLAmazon ||
                   sqlServerVersion == SQLServerVersion.SQLAzure
                        ? databaseName
                        : Convert.ToString(SQLScripts.GetSQLFrameworkDatabaseName.ExecuteScalar(currentSession));
        }

        /// <summary>
        /// Get the version of the framework database
        /// </summary>
        /// <returns></returns>
        public override decimal GetFrameworkVersion()
        {
            // The version query runs in the framework database, not in the linked one.
            return Convert.ToDecimal(SQLScripts.GetFrameworkVersionShared.ExecuteScalar(LinkDatabaseInfo.DatabaseInfo.CurrentSession,
                LinkDatabaseInfo.DatabaseInfo.FrameworkDatabaseName));
        }

		/// <summary>
		/// Checks if user has enough permissions to perform the Upgrade (DDL Triggers, etc.)
		/// </summary>
		/// <param name="currentSession">Current session</param>
		/// <returns>String with error message if user has no permissions</returns>
		public static string GetUpgradePermissionMessage(MsSQLConnectionInfo currentSession)
		{
			try
			{
				// Azure and Amazon use their first-link cloud scripts even when a framework
				// database exists. Unsupported and on-premises servers fall through to the
				// on-premises first-link script.
				if (CheckCloudUpgradePermissions(currentSession, out var permissionMessage))
				{
					return permissionMessage;
				}
				
				return CheckFirstLinkSharedPermissions(currentSession);
			}
			catch(Exception error)
			{
                AddinLogger.Instance.Exception(error);
                // Every exception, not only a failed login, is logged and reported as the
                // formatted login-failed message for the session's database.
                return string.Format(GUIStrings.SQL_FORMATTED_LOGIN_FAILED, currentSession.DatabaseName);
			}
		}

		/// <summary>
		/// Checks if database is already linked
		/// </summary>
		/// <returns>Returns true if database is already linked</returns>
		public static bool IsAlreadyLinked(MsSQLConnectionInfo currentSession)
        {
            try
            {
                var frameworkDatabaseName = GetFrameworkDatabaseName(currentSession);

                // An empty framework name means nothing is linked, so the link query is skipped.
                // Otherwise the query runs inside the framework database with the session's
                // database name formatted in.
                return string.IsNullOrEmpty(frameworkDatabaseName)
                    ? false
                    : Convert.ToBoolean(string.Format(SQLScripts.CheckIfLinkedSharedModel, currentSession.DatabaseName)
                        .ExecuteScalar(currentSession, frameworkDatabaseName));
            }
            catch(Exception exc)
            {
                // An error counts as not linked, which sends CheckCloudPermissions on Amazon down
                // the first-link path.
                AddinLogger.Instance.Exception(exc);
                return false;
            }
        }

        /// <summary>
        /// Checks if database is already linked
        /// </summary>
        /// <returns>Returns true if database is already linked</returns>
        public static bool IsAlreadyLinked(MsSQLConnectionInfo currentSession, string databaseName)
        {
            try
            {
                var frameworkDatabaseName = GetFrameworkDatabaseName(currentSession, databaseName);

                // The given database name is used both to find the framework database and as the
                // name checked for a link.
                return string.IsNullOrEmpty(frameworkDatabaseName) 
                    ? false 
                    : Convert.ToBoolean(string.Format(SQLScripts.CheckIfLinkedSharedModel, databaseName).ExecuteScalar(currentSession, frameworkDatabaseName));
            }
            catch(Exception exc)
            {
                AddinLogger.Instance.Exception(exc);
                return false;
            }
        }

        /// <summary>
        /// Upgrades already linked framework to the newest installed version for this database
        /// </summary>
		public override void Upgrade()
		{
            var currentSession = LinkDatabaseInfo.DatabaseInfo.CurrentSession;

            // Clears the existing framework objects in one transaction, then recreates the objects
            // and trigger. Unlike Create, no database is made and no rows are inserted.
            string.Format(SQLScripts.DeleteForUpdateShared, LinkDatabaseInfo.DatabaseInfo.FrameworkDatabaseName)
                .FormatScriptByServerVersion(currentSession).ExecuteTransaction(currentSession);

            CreateFrameworkObjects(LinkDatabaseInfo.DatabaseInfo);
		}

        #endregion

        #region - Private methods -

		private static string CheckFirstLinkSharedPermissions(MsSQLConnectionInfo currentSession)
		{
			// Serves both for a first link and as the final fallback once neither a cloud script
			// nor an already-linked check applies.
			return Convert.ToString(SQLScripts.CheckPermissionsSharedModelFirstLink.ExecuteScalar(currentSession));
		}

        /// <summary>
        /// Checks if user has enough permissions to perform Connect, Link, Unlink and Uninstall operations
        /// </summary>
        /// <param name="currentSession">current session</param>
        /// <returns>String with error message if user has no permissions</returns>
        internal static string GetPermissionMessage(MsSQLConnectionInfo currentSession)
        {
            try
            {
                // The order matters: cloud scripts first, then the already-linked check that needs
                // a framework database name, then the first-link script.
                if (CheckCloudPermissions(currentSession, out var permissionMessage))
                    return permissionMessage;
                    
                // For servers that are not handled as cloud, a non-empty framework database name
                // means some database is already linked, so the already-linked script is used.
                if (CheckSecondLinkSharedPermissions(currentSession, out permissionMessage))
                    return permissionMessage;

                return CheckFirstLinkSharedPermissions(currentSession);
            }
            catch (Exception error)
            {
                AddinLogger.Instance.Exception(error);
                // Like GetUpgradePermissionMessage, any failure turns into the login-failed
                // message after logging.
                return string.Format(GUIStrings.SQL_FORMATTED_LOGIN_FAILED, currentSession.DatabaseName);
            }
        }
        /// <summary>
        /// Check the cloud permissions
        /// </summary>
        /// <param name="currentSession"></param>
        /// <param name="permissionMessage"></param>
        /// <returns></returns>
        private static bool CheckCloudPermissions(MsSQLConnectionInfo currentSession, out string permissionMessage)
        {
            permissionMessage = string.Empty;

            var sqlServerVersion = currentSession.GetSQLServerVersion();

            // On-premises versions return false with an empty message, so the caller moves on to
            // the next check.
            if (sqlServerVersion != SQLServerVersion.SQLAzure &&
                sqlServerVersion != SQLServerVersion.SQLAmazon &&
                sqlServerVersion != SQLServerVersion.Unsupported)
                return false;

            // On Amazon the framework name is always the session's database name, so link state
            // comes from IsAlreadyLinked instead of an empty-name test.
            if (sqlServerVersion == SQLServerVersion.SQLAmazon)
            {
                if (IsAlreadyLinked(currentSession))
                {
                    //linked scripts
                    if (CheckCloudPermissionsSecondUser(currentSession, ref permissionMessage, sqlServerVersion))
                        return true;
                }
                else
                {
                    //first link scripts
                    if (CheckCloudPermissionsFirstUser(currentSession, ref permissionMessage, sqlServerVersion))
                        return true;
                }

                return false;
            }

            // Azure and Unsupported choose between the two helpers by whether a framework database
            // name exists. For Unsupported both helpers return false, so the caller falls back to
            // the on-premises checks.
            if (string.IsNullOrEmpty(GetFrameworkDatabaseName(currentSession)))
            {
				//first link scripts
				if (CheckCloudPermissionsFirstUser(currentSession, ref permissionMessage, sqlServerVersion))
                    return true;
            }
            else
            {
                //linked scripts
                if (CheckCloudPermissionsSecondUser(currentSession, ref permissionMessage, sqlServerVersion))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// check permissions for the first user
        /// </summary>
        /// <param name="currentSession"></param>
        /// <param name="permissionMessage"></param>
        /// <param name="sqlServerVersion"></param>
        /// <returns></returns>
        private static bool CheckCloudPermissionsFirstUser(MsSQLConnectionInfo currentSession, ref string permissionMessage,
            SQLServerVersion sqlServerVersion)
        {
            if (sqlServerVersion == SQLServerVersion.SQLAmazon)
            {
                //Amazon
                permissionMessage =
                    Convert.ToString(SQLScripts.CheckPermissionsSharedModelAmazonFirstLink.ExecuteScalar(currentSession));
                return true;
            }

            // This condition holds for every version except Unsupported. Azure and any other
            // non-Amazon version get the Azure script, while Unsupported returns false with the
            // message left empty.
            if (sqlServerVersion == SQLServerVersion.SQLAzure ||
                sqlServerVersion != SQLServerVersion.Unsupported)
            {
                permissionMessage =
                   Convert.ToString(SQLScripts.CheckPermissionsSharedModelAzureFirstLink.ExecuteScalar(currentSession));
                return true;
            }

            return false;
        }

        /// <summary>
        /// check permissions for the second user
        /// </summary>
        /// <param name="currentSession"></param>
        /// <param name="permissionMessage"></param>
        /// <param name="sqlServerVersion"></param>
        /// <returns></returns>
        private static bool CheckCloudPermissionsSecondUser(MsSQLConnectionInfo currentSession, ref string permissionMessage,
            SQLServerVersion sqlServerVersion)
        {
            if (sqlServerVersion == SQLServerVersion.SQLAmazon)
            {
                //Amazon
                permissionMessage =
                    Convert.ToString(SQLScripts.CheckPermissionsSharedModelAmazon.ExecuteScalar(currentSession));

                return true;
            }

            // Same selection as the first-user helper, but with the already-linked Amazon and
            // Azure scripts.
            if (sqlServerVersion == SQLServerVersion.SQLAzure ||
                sqlServerVersion != SQLServerVersion.Unsupported)
            {
                permissionMessage =
                    Convert.ToString(SQLScripts.CheckPermissionsSharedModelAzure.ExecuteScalar(currentSession));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true if the user has cloud upgrade permissions
        /// </summary>
        /// <param name="currentSession"></param>
        /// <param name="permissionMessage"></param>
        /// <returns></returns>
        private static bool CheckCloudUpgradePermissions(MsSQLConnectionInfo currentSession, out string permissionMessage)
        {
            permissionMessage = string.Empty;

            var sqlServerVersion = currentSession.GetSQLServerVersion();

            // Only Azure, Amazon and Unsupported continue. Through the first-user helper,
            // Unsupported still ends as false.
            if (sqlServerVersion != SQLServerVersion.SQLAzure &&
                sqlServerVersion != SQLServerVersion.SQLAmazon &&
                sqlServerVersion != SQLServerVersion.Unsupported)
                return false;

            if (CheckCloudPermissionsFirstUser(currentSession, ref permissionMessage, sqlServerVersion))
                return true;

            return false;
        }

        /// <summary>
        /// Checks permissions on shared mode if database is already linked
        /// </summary>        
        /// <param name="currentSession">current session</param>
        /// <param name="permissionMessage">permission message</param>
        private static bool CheckSecondLinkSharedPermissions(MsSQLConnectionInfo currentSession, out string permissionMessage)
        {
            permissionMessage = string.Empty;

            var frameworkDatabaseName = GetFrameworkDatabaseName(currentSession);
            // No framework database means no earlier link, so the caller goes on to the first-link
            // script.
            if (string.IsNullOrEmpty(frameworkDatabaseName))
                return false;

            // Returns true once a framework database name exists, even when the script gives an
            // empty message, so GetPermissionMessage stops here.
            permissionMessage = Convert.ToString(string.Format(SQLScripts.CheckPermissionsSharedModel, frameworkDatabaseName).ExecuteScalar(currentSession, string.Empty));
            
            return true;
        }

        /// <summary>
        /// Method for creating framework shared database
        /// </summary>
        /// <param name="databaseInfo"></param>
        private bool CreateFrameworkDatabase(DatabaseInfo databaseInfo)
        {
            // The script reports whether it made the database. Create keeps that flag, so a failed
            // link drops only a database it created.
            return Convert.ToBoolean(string.Format(SQLScripts.CreateSharedModelFrameworkDatabaset, databaseInfo.FrameworkDatabaseName).ExecuteScalar(databaseInfo.CurrentSession));
        }

        private void CreateFrameworkObjects(DatabaseInfo databaseInfo)
        {
            // InvariantCulture keeps a dot as the decimal separator, so the text is 2020.0 and
            // never 2020,0 under a comma-decimal culture. The script runs in the framework
            // database.
            string.Format(SQLScripts.CreateSharedModel, 2020.0m.ToString(CultureInfo.InvariantCulture))
                .Execute(databaseInfo.CurrentSession, databaseInfo.FrameworkDatabaseName);
                
            // The trigger comes after the objects because the trigger script is built around the
            // framework database name.
            CreateTrigger(databaseInfo);
        }

        private void CreateFrameworkObjectsSafe(DatabaseInfo databaseInfo)
        {
            // Existing objects are kept as they are. On legacy servers, the per-database function
            // and trigger may still be missing and are added.
            if (FrameworkObjectsExist(databaseInfo))
                CreateFunctionAndTriggerForLegacyServers(databaseInfo);
            else
                CreateFrameworkObjects(databaseInfo);
        }

        private void CreateFunctionAndTriggerForLegacyServers(DatabaseInfo databaseInfo)
        {
            var currentSession = LinkDatabaseInfo.DatabaseInfo.CurrentSession;
            var sqlServerVersion = currentSession.GetSQLServerVersion();

            // Other versions do nothing here, because the framework objects they need already
            // exist.
            if (sqlServerVersion == SQLServerVersion.SQL2005 ||
                sqlServerVersion == SQLServerVersion.SQL2008 ||
                sqlServerVersion == SQLServerVersion.SQL2008R2)
            {

                // The version function is created only when it is missing and the current database
                // is not yet linked.
                if (Convert.ToString(string.Format("IF object_id('[SelsaRen_SourceControl].[FrameworkVersion]', 'FN') IS NOT NULL SELECT 'true' ELSE SELECT 'false'")
                        .ExecuteScalar(databaseInfo.CurrentSession, databaseInfo.FrameworkDatabaseName)).Equals("false"))
                {
                    if (!IsAlreadyLinked(currentSession))
                    {
                        string.Format(SQLScripts.CreateSharedFrameworkVersionFunction, 2020.0m.ToString(CultureInfo.InvariantCulture))
                            .Execute(databaseInfo.CurrentSession, databaseInfo.FrameworkDatabaseName);
                    }
                }

                //check if trigger exist - not set to exist for legacy servers, so it needs to be created for each database
                if (Convert.ToString(string.Format("IF EXISTS (SELECT 1 FROM sys.triggers WHERE Name = 'SelsaRen_SourceControl_DDLTrigger') SELECT 'true' ELSE SELECT 'false'").ExecuteScalar(databaseInfo.CurrentSession)).Equals("false"))
                    CreateTrigger(databaseInfo);
            }
        }

        private void CreateTrigger(DatabaseInfo databaseInfo)
        {
            // The script is tailored to the server version first, then gets the framework database
            // name as its only format argument.
            var script = string.Format(SQLScripts.CreateSharedModelTrigger
                .FormatScriptByServerVersion(databaseInfo.CurrentSession), databaseInfo.FrameworkDatabaseName);

            // Legacy and cloud servers run the trigger script against the session's own database.
            // Other versions run it in the framework database, where the default tag set enables
            // the ServerTrigger block.
            if (CreateTriggerInDatabase(databaseInfo.CurrentSession))
            {
                script.Execute(databaseInfo.CurrentSession);
            }
            else
            {
                script.Execute(databaseInfo.CurrentSession, databaseInfo.FrameworkDatabaseName);
            }
        }

        private bool CreateTriggerInDatabase(MsSQLConnectionInfo currentSession)
        {
            return currentSession.GetSQLServerVersion() == SQLServerVersion.SQL2005 ||
                   currentSession.GetSQLServerVersion() == SQLServerVersion.SQL2008 ||
                   currentSession.GetSQLServerVersion() == SQLServerVersion.SQL2008R2 ||
                   currentSession.GetSQLServerVersion() == SQLServerVersion.SQLAzure ||
                   currentSession.GetSQLServerVersion() == SQLServerVersion.SQLAmazon;
        }

        /// <summary>
        /// Method for deleting framework database
        /// </summary>
        /// <param name="databaseInfo"></param>
        private void DeleteDatabase(DatabaseInfo databaseInfo)
        {
            // Drops the framework database by name and passes an empty database argument to
            // Execute.
            string.Format(SQLScripts.DeleteSharedModelFrameworkDatabase, databaseInfo.FrameworkDatabaseName)
                .Execute(databaseInfo.CurrentSession, string.Empty);
        }

        /// <summary>
        /// This method deletes created database in shared mode if create framework fails
        /// </summary>
        /// <param name="databaseInfo"></param>
        /// <param name="isDatabaseCreated"></param>
        private void DeleteFrameworkDatabase(DatabaseInfo databaseInfo, bool isDatabaseCreated)
        {
            if (isDatabaseCreated)
                DeleteDatabase(databaseInfo);
        }

        private static bool FrameworkObjectsExist(DatabaseInfo databaseInfo)
        {
            // The check runs in the framework database and reads a scalar that is converted to a
            // boolean.
            return Convert.ToBoolean(SQLScripts.CheckExistingSQLFrameworkSharedModel.ExecuteScalar(databaseInfo.CurrentSession,
                databaseInfo.FrameworkDatabaseName));
        }

        /// <summary>
        /// Populates framework tables Objects and UserMappings
        /// </summary>        
        /// <param name="linkDatabaseInfo">Info about framework database</param>
        private void PopulateFrameworkTables(LinkDatabaseInfo linkDatabaseInfo)
        {
            // The database ID is read once and shared by the user mapping row and every object
            // row.
            var databaseID = linkDatabaseInfo.DatabaseInfo.CurrentSession.GetDatabaseID();
            PopulateUserMappings(linkDatabaseInfo.DatabaseInfo, databaseID);
            PopulateObjects(linkDatabaseInfo, databaseID);
        }

        private void PopulateObjects(LinkDatabaseInfo linkDatabaseInfo, int databaseID)
        {
            var currentSession = linkDatabaseInfo.DatabaseInfo.CurrentSession;

            // Object rows are skipped when rows with this database ID already exist, so rerunning
            // Create adds no duplicates. The user mapping is inserted without such a check.
            if (FrameworkPoco<Objects>
                    .GetSelectScript(currentSession.GetDatabaseID())
                    .Query<Objects>(currentSession, linkDatabaseInfo.DatabaseInfo.FrameworkDatabaseName)
                    .Any(objects => objects.DatabaseID == databaseID))
                return;

            // Each scripted object becomes one row, with the type's text upper-cased; for example,
            // a type printing as Table is stored as TABLE.
            var frameworkObjectsList = ScripterUtility.GetScripterObjectsList(currentSession).Select(sqlObject => new Objects()
                {
                    ObjectType = sqlObject.Type.ToString().ToUpper(),
                    SchemaName = sqlObject.Schema,
                    ObjectName = sqlObject.Name,
                    DatabaseID = databaseID
                }).ToList();

            // The whole list is passed to one insert script executed in the framework database.
            FrameworkPoco<Objects>
                .GetInsertScript()
                .Execute(currentSession, linkDatabaseInfo.DatabaseInfo.FrameworkDatabaseName, frameworkObjectsList);
        }

        private void PopulateUserMappings(DatabaseInfo databaseInfo, int databaseID)
        {
            // Maps the linked database's ID to the local user name from Helpers.GetLocalUser, the
            // same user passed to the delete script.
            var userMapping = new UserMappings
            {
                DatabaseID = databaseID,
                DatabaseUser = Util.Helpers.GetLocalUser()
            };

            FrameworkPoco<UserMappings>.GetInsertScript().Execute(databaseInfo.CurrentSession, databaseInfo.FrameworkDatabaseName, userMapping);
        }

        #endregion
    }
}
