#region - Using -

using System;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Properties;
using SelsaRen.SourceControl.Domain.Util;
using System.Globalization;

#endregion

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework
{
    /// <summary>
    /// This class is derived from abstract Framework and implements all of its methods
    /// Its instance is created in DatabaseModel depending on which type was chosen to be linked to - Shared or Dedicated
    /// </summary>
    public class FrameworkDedicated : Framework
    {
        #region - Constructor -

        /// <summary>
        /// Default class constructor
        /// </summary>
        /// <param name="linkDatabaseInfo"></param>
        public FrameworkDedicated(LinkDatabaseInfo linkDatabaseInfo)
            : base(linkDatabaseInfo)
        {
        }

        #endregion

        #region - Public methods -

        /// <summary>
        /// Method for creating framework dedicated mode
        /// </summary>
        public override void Create()
        {
			// Dedicated mode keeps everything in the linked database, so there is no metadata
			// database to create or roll back.
			var currentSession = LinkDatabaseInfo.DatabaseInfo.CurrentSession;

			string.Format(SQLScripts.CreateDedicatedModel, 2020.0m.ToString(CultureInfo.InvariantCulture))
				.FormatScriptByServerVersion(currentSession)
				.Execute(currentSession);
		}

		/// <summary>
		/// Deletes the linked framework
		/// </summary>
		public override void Delete()
		{
			var currentSession = LinkDatabaseInfo.DatabaseInfo.CurrentSession;

			SQLScripts.DeleteDedicatedModel.FormatScriptByServerVersion(currentSession)
				.ExecuteTransaction(currentSession);
        }

        /// <summary>
        /// Get the version of the framework database
        /// </summary>
        /// <returns></returns>
        public override decimal GetFrameworkVersion()
        {
	        var currentSession = LinkDatabaseInfo.DatabaseInfo.CurrentSession;
	        return Convert.ToDecimal(SQLScripts.GetFrameworkVersionDedicated.ExecuteScalar(currentSession));
        }

        /// <summary>
        /// Checks if user has enough permissions to perform Connect, Link, Unlink and Uninstall operations
        /// </summary>
        /// <param name="currentSession">current session</param>
        /// <returns>String with error message if user has no permissions</returns>
        public static string GetPermissionMessage(MsSQLConnectionInfo currentSession)
        {
            try
            {
                if (CheckCloudPermissions(currentSession, out var permissionMessage))
                    return permissionMessage;
                return Convert.ToString(SQLScripts.CheckPermissionsDedicatedModel.ExecuteScalar(currentSession));
            }
            catch(Exception error)
            {
                // A login failure is replaced with the formatted GUI message; any other error text
                // is returned to the caller unchanged.
                if (error.Message.StartsWith(string.Format(Resources.SQL_LOGIN_FAILED, currentSession.DatabaseName)))
                    return string.Format(GUIStrings.SQL_FORMATTED_LOGIN_FAILED, currentSession.DatabaseName);
                return error.Message;
            }
		}

        /// <summary>
        /// Upgrades already linked framework to the newest installed version for this database
        /// </summary>
		public override void Upgrade()
        {
			// The old objects are dropped without a transaction before Create rebuilds them.
			SQLScripts.DeleteForUpdateDedicated.Execute(LinkDatabaseInfo.DatabaseInfo.CurrentSession);
            Create();
        }

        #endregion

        #region - Internal methods -

        /// <summary>
        /// Checks if database is already linked
        /// </summary>
        /// <returns>Returns true if database is already linked</returns>
        internal static bool IsAlreadyLinked(MsSQLConnectionInfo currentSession)
        {
            try
            {
                return Convert.ToBoolean(SQLScripts.CheckIfLinkedDedicatedModel.ExecuteScalar(currentSession));
            }
            catch(Exception exc)
            {
                AddinLogger.Instance.Exception(exc);
                return false;
            }
        }
	    #endregion

        #region - Private methods -

	    private static bool CheckCloudPermissions(MsSQLConnectionInfo currentSession, out string permissionMessage)
		{
			permissionMessage = string.Empty;

			var sqlServerVersion = currentSession.GetSQLServerVersion();

			if (sqlServerVersion == SQLServerVersion.SQLAmazon)
			{
				permissionMessage = Convert.ToString(SQLScripts.CheckPermissionsDedicatedModelAmazon.ExecuteScalar(currentSession));
				return true;
			}
			// The "!= Undefined" part never changes the result, so this branch runs for Azure
			// only.
			if (sqlServerVersion == SQLServerVersion.SQLAzure &&
                 sqlServerVersion != SQLServerVersion.Unsupported)
            {
				// The Azure result is trimmed so stray whitespace is not shown as a permission
				// error.
				permissionMessage = Convert.ToString(SQLScripts.CheckPermissionsDedicatedModelAzure.ExecuteScalar(currentSession)).Trim();
                return true;
            }
            return false;
        }

        #endregion

    }
}
