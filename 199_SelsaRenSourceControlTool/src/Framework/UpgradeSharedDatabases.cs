using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Properties;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Wrapper;
using SelsaRen.SourceControlTool.Framework;
using SelsaRen.SourceControlTool.Views.Forms;

namespace SelsaRen.SourceControlTool.Framework
{
    /// <summary>
    /// This class contain logic for upgrade shared framework (upgrade from framework version 1.3) 
    /// </summary>
    public class UpgradeSharedDatabases : UpgradeFramework
    {
        #region Privates

        #region Contacts for old framework objects

        /// <summary>
        /// Old tracking objects are addressed by these two-part names, so each script that uses
        /// them prefixes the database holding the old objects.
        /// </summary>
        private const string OLD_USER_MAPPINGS_TABLE = "dbo.SelsaRen_SC_UsersMappings";
        private const string OLD_OBJECTS_TABLE = "dbo.SelsaRen_SC_ObjectsTable";
        private const string OLD_LOG_TABLE = "dbo.SelsaRen_SC_LogTable";
        private const string OLD_POLICIES_TABLE = "dbo.SelsaRen_SC_PoliciesTable";
        private const string OLD_EXCLUDED_TABLE = "dbo.SelsaRen_SC_ExcludedObjectsTable";
        private const string OLD_UPDATE_OBJECTS_PROCEDURE = "dbo.SelsaRen_SC_UpdateObjectsProcedure";
        private const string OLD_EXCLUDED_OBJECTS_PROCEDURE = "dbo.SelsaRen_SC_ExcludedObjectsProcedure";
        private const string OLD_TRIGGER_NAME = "SelsaRen_SC_Trigger";

        #endregion

        #region Contacts for storing old information about existing framework

        /// <summary>
        /// List of databases which should be upgrade
        /// </summary>
        private readonly List<IScInfoWrapper> m_databasesForUpgrade = new List<IScInfoWrapper>();

        #endregion

        /// <summary>
        /// List of databases linked with currently open central source control database.
        /// </summary>
        private readonly List<IScInfoWrapper> m_linkedDatabases;

        /// <summary>
        /// Sql Data Context
        /// </summary>
        private readonly ISqlDataContext m_sqlDataContext;

        #endregion

        #region Public Properties

        /// <summary>
        /// Name of database that have opened in SCC.
        /// </summary>
        public List<string> LinkedDatabaseNames { get; } = new List<string>();
        
        #endregion
        
        #region Constructor

        /// <summary>
        /// The linked databases are copied into a list once, so later changes to the source
        /// sequence are not seen here.
        /// </summary>
        public UpgradeSharedDatabases(IEnumerable<IScInfoWrapper> linkedDatabases, ISqlDataContext sqlDataContext)
        {
            m_linkedDatabases = linkedDatabases.ToList();
            m_sqlDataContext = sqlDataContext;
        }

        #endregion

        public override List<string> InitializeSteps()
        {
            Steps.Add(UpgradingFramework);
            return base.InitializeSteps();
        }
        
        #region Public Methods

        public IFrameworkObjects SharedFramework { get; set; }

        /// <summary>
        /// When SCC plugin open and framework needs to upgrade, from database with repository
        /// will be taken tsql for framework objects.
        /// Then, for each database that need to be upgraded framework objects will be upgraded 
        /// and data will be populate.
        /// </summary>
        public IEnumerable<IFrameworkObject> SharedFrameworkObjects { get; set; }

        /// <summary>
        /// Upgrades only when a shared framework has been assigned; the result is false on every
        /// path.
        /// </summary>
        public override bool StartWork()
        {
            if (SharedFramework != null)
            {
               UpgradeDatabases();
            }

            ProgressUpdate.StartStep(0);
            ProgressUpdate.StartStep(0);
            return false;
        }

        /// <summary>
        /// Getter for list of databases for upgrade.
        /// </summary>
        /// <returns></returns>
        public List<IScInfoWrapper> GetDatabasesForUpgrade()
        {
            // Each call searches again and appends to the same list, so calling this twice adds
            // the same databases twice.
            FindSharedDatabasesForUpgrade();
            return m_databasesForUpgrade;
        }

        /// <summary>
        /// Set framework version and database for system objects for linked databases, 
        /// because it was not find by searching for framework in databases.
        /// </summary>
        /// <param name="foDatabase"></param>
        public void SetFrVersionAndDbForLinkedSharedDatabases(string foDatabase)
        {
            // Every linked database is marked as version 1.4, but only non-dedicated ones get the
            // new location for system objects.
            foreach (IScInfoWrapper db in m_linkedDatabases)
            {
                db.FrameworkVersion = FrameworkVersion.NEW_FRAMEWORK_VERSION;

                if (db.SCInfo.ScConnectionInfo.DatabaseModel != DatabaseModel.DedicatedDatabaseModel)
                {
                    db.SCInfo.ScConnectionInfo.DatabaseForSysObjects = foDatabase;
                }
            }
        }

        #endregion

        /// <summary>
        /// Upgrade framework for databases that are linked with source control.
        /// </summary>
        private void UpgradeDatabases()
        {
            try
            {
                int dbForUpgradeCount = 0;
                // The step size is the count of all linked databases, while the loop below
                // advances once per database chosen for upgrade.
                ProgressUpdate.StartStep(m_linkedDatabases.Count);
                ProgressUpdate.StartStep(m_linkedDatabases.Count);

                // The central repository must exist before any data is copied into it; a failure
                // here cancels the whole upgrade.
                try
                {
                    ////Creation central repository and framework objects (In this case central repository should be created in current Desired SQL Server instance)
                    SharedFramework.CreateFrameworkObjects(false, SharedFrameworkObjects, new GenericObjectsCollection());

                }
                catch (Exception ex)
                {
                    LogHelper.LogException(Properties.Resources.UPGRADE_FRAMEWORK_FAILED, ex);
                    throw new CanceledByUserException();
                }

                #region Upgrade frameworks

                foreach (IScInfoWrapper db in m_databasesForUpgrade)
                {
                    StatusMessage = string.Format("Database: {0}", db.Database);
                    try
                    {
                        List<string> scriptsToExecute = new List<string>();
                        // Data is copied first and the old objects are dropped afterwards, all in
                        // one transactional batch, so a failed drop does not leave the data half
                        // moved.
                        string populateData = PopulateData(SharedFramework.FrameworkStorageInfo.TargetDatabase, db.SCInfo.ScConnectionInfo.DatabaseForSysObjects);
                        scriptsToExecute.Add(populateData);
                        // Only version 1.3 had the excluded-objects table, so older versions skip
                        // copying it.
                        if (db.FrameworkVersion == Resource.INSTALLED_FRAMEWORK_VERSION_1_3)
                        {
                            string excludedDataPopulate = PopulateExcludedTableData(SharedFramework.FrameworkStorageInfo.TargetDatabase, db.SCInfo.ScConnectionInfo.DatabaseForSysObjects);
                            scriptsToExecute.Add(excludedDataPopulate);
                        }

                        List<string> dropOldFramework = DropOldFramework(db, db.SCInfo.ScConnectionInfo.DatabaseForSysObjects);
                        scriptsToExecute.AddRange(dropOldFramework);

                        m_sqlDataContext.ExecuteNonQuery(scriptsToExecute, true);

                        dbForUpgradeCount++;

                        //Update source control settings in descktop App (version, database for system objects) 
                        db.FrameworkVersion = FrameworkVersion.NEW_FRAMEWORK_VERSION;
                        db.SCInfo.ScConnectionInfo.DatabaseForSysObjects = SharedFramework.FrameworkStorageInfo.TargetDatabase;
                    }
                    catch (SqlException ex)
                    {
                        //// Logging
                        LogHelper.LogException(Properties.Resources.UPGRADE_FRAMEWORK_FAILED_DATA, ex);

                        throw new CanceledByUserException();
                    }

                    ProgressUpdate.SetProgress(-1);
                }

                // The server trigger is enabled only after all databases have been moved; a
                // cancellation skips this.
                EnableTrigger();

                #endregion
            }
            catch (CanceledByUserException)
            {
                //// Will disable control panel version control
                foreach (IScInfoWrapper db in m_databasesForUpgrade)
                {
                    // On cancellation every database in the upgrade list is disabled, including
                    // ones already upgraded; Add throws if a name is already present.
                    AddinDisabledForDatabase.Add(db.Database, true);
                }
                ProgressForm.Close();
                ProgressUpdate.StartStep(0);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("UpgradeDatabases: ", ex);
            }
        }

        /// <summary>
        /// Trigger was disabled before installation central repository framework,
        /// because we wanted to be sure that records will not be triggered. In upgrade process central
        /// repository framework is already installed and trigger should be enabled.
        /// </summary>
        private void EnableTrigger()
        {
            // The check keeps ENABLE TRIGGER from failing when the monitor trigger is absent.
            string checkIfTriggerExist = string.Format("IF EXISTS (SELECT * FROM sys.server_triggers WHERE [type] = 'TR' AND [name] = '{0}')",
                        Resource.DB_MONITOR_TRIGGER);

            string script = string.Format("USE [master]; {0} BEGIN ENABLE TRIGGER [{1}] ON ALL SERVER END", checkIfTriggerExist, Resource.DB_MONITOR_TRIGGER);
            
            m_sqlDataContext.ExecuteScalar(script);
        }

        /// <summary>
        /// Move data from old framework to newer
        /// </summary>
        /// <param name="centralDatabaseRepo">Central database repository</param>
        /// <param name="database">Database from which information was moved</param>
        private string PopulateData(string centralDatabaseRepo, string database)
        {
            // One batch with four INSERT ... SELECT statements: user mappings, log, policies, then
            // object states. The selected columns are listed in target-table order, so the
            // argument order must match the target table layout. Indices 33 to 36 are the old
            // table names added at the end.
            return string.Format("INSERT INTO [{0}].{1}.{2} " +
                                        "SELECT {3}, {4} FROM {5}.{33}; " +

                                        "INSERT INTO [{0}].{1}.{6} " +
                                        "SELECT {7}, {3}, {8}, {9}, {10}, {11}, {12}, {13}, {14}, {15}, {16}, {17} FROM {5}.{34}; " +

                                        "INSERT INTO [{0}].{1}.{18} " +
                                        "SELECT {19}, {20}, {21}, {22}, {23} FROM {5}.{35}; " +

                                        "INSERT INTO [{0}].{1}.{24} " +
                                        "SELECT {25}, {26}, {27}, {28}, {29}, {30}, {31}, {3}, {32} FROM {5}.{36};",
                                        EscapeIdentifier(centralDatabaseRepo),
                                        Resource.SHARED_SCHEMA_NAME,

                                        Resource.SHARED_USERS_MAPPINGS_TABLE_NAME,
                                        Resource.COL_DATABASE_USER,
                                        Resource.COL_DATABASE_ID,
                                        database,

                                        Resource.SHARED_LOG_TABLE_NAME,
                                        Resource.COL_POSTTIME,
                                        Resource.COL_EVENT,
                                        Resource.COL_SCHEMANAME,
                                        Resource.COL_DATABASENAME,
                                        Resource.COL_OBJNAME,
                                        Resource.COL_OBJTYPE,
                                        Resource.COL_NEWOBJNAME,
                                        Resource.COL_PARENTOBJNAME,
                                        Resource.COL_PARENTOBJTYPE,
                                        Resource.COL_TSQL,
                                        Resource.COL_XMLEVENT,

                                        Resource.SHARED_POLICIES_TABLE_NAME,
                                        Resource.COL_DATABASE_ID,
                                        Resource.COL_CHECK_OUT_BEFORE_EDIT,
                                        Resource.COL_LOCK_BEFORE_EDIT,
                                        Resource.COL_LOG_CHANGES,
                                        Resource.COL_COMMIT_OTHER_CHANGES,

                                        Resource.SHARED_OBJECTS_TABLE_NAME,
                                        Resource.COL_OBJNAME,
                                        Resource.COL_SCHEMANAME,
                                        Resource.COL_DATABASE_ID,
                                        Resource.COL_OBJTYPE,
                                        Resource.COL_IS_CHECKED_OUT,
                                        Resource.COL_IS_LOCKED,
                                        Resource.COL_IS_EDITED,
                                        Resource.COL_IS_DROPPED,
                                        OLD_USER_MAPPINGS_TABLE,
                                        OLD_LOG_TABLE,
                                        OLD_POLICIES_TABLE,
                                        OLD_OBJECTS_TABLE);
        }

        /// <summary>
        /// Move data from old excluded table to new framework
        /// </summary>
        /// <param name="centralDatabaseRepo">Central database repository</param>
        /// <param name="database">Database from which information was moved</param>
        private string PopulateExcludedTableData(string centralDatabaseRepo, string database)
        {
            // Only called for version 1.3 sources. Column order matches the shared
            // excluded-objects table.
            return string.Format("INSERT INTO [{0}].{1}.{2} ", EscapeIdentifier(centralDatabaseRepo), Resource.SHARED_SCHEMA_NAME, Resource.SHARED_EXCLUDED_OBJECTS_TABLE_NAME) +
                   string.Format("SELECT {0}, {1}, {2}, {3}, ", Resource.COL_OBJNAME, Resource.COL_OBJTYPE, Resource.COL_SCHEMANAME, Resource.COL_DATABASE_ID) +
                   string.Format("{0}, {1} FROM {2}.{3}; ", Resource.COL_DATABASE_USER, Resource.COL_POSTTIME, database, OLD_EXCLUDED_TABLE);
        }

        /// <summary>
        /// Check which version of framework exist in database, and return scripts that will drop that version.
        /// 
        /// </summary>
        /// <param name="db">Database in which framework should be dropped</param>
        /// <param name="dbForFOs">Database for system objects taken from source control connection info</param>
        /// <returns>List of sql scripts</returns>
        private List<string> DropOldFramework(IScInfoWrapper db, string dbForFOs)
        {
            List<string> frameworkDrop = new List<string>();
            
            // Before 1.3 the old trigger was a database trigger in the linked database; from 1.3
            // it was a server trigger.
            string dropOldTrigger = string.Format("USE [{0}] DROP TRIGGER {1} ON DATABASE;", EscapeIdentifier(db.Database), OLD_TRIGGER_NAME);
            string dropOldTriggerServer = string.Format("USE [master] DROP TRIGGER [{0}] ON ALL SERVER", OLD_TRIGGER_NAME);
            string dropOldProcedure = string.Format("USE {0} DROP PROCEDURE {1}", dbForFOs, OLD_UPDATE_OBJECTS_PROCEDURE);
            string dropExcludedOldProcedure = string.Format("USE {0} DROP PROCEDURE {1}", dbForFOs, OLD_EXCLUDED_OBJECTS_PROCEDURE);
            string dropUserMappingsTable = string.Format("DROP TABLE {0}.{1}", dbForFOs, OLD_USER_MAPPINGS_TABLE);
            string dropObjectsTable = string.Format("DROP TABLE {0}.{1}", dbForFOs, OLD_OBJECTS_TABLE);
            string dropLogTable = string.Format("DROP TABLE {0}.{1}", dbForFOs, OLD_LOG_TABLE);
            string dropPoliciesTable = string.Format("DROP TABLE {0}.{1}", dbForFOs, OLD_POLICIES_TABLE);
            string dropExcludedTable = string.Format("DROP TABLE {0}.{1}", dbForFOs, OLD_EXCLUDED_TABLE);

            //// Drop trigger
            if (db.FrameworkVersion < Resource.INSTALLED_FRAMEWORK_VERSION_1_3)
            {

                frameworkDrop.Add(dropOldTrigger);
            }
            else
            {
                // From version 1.3 the server trigger, the excluded-objects procedure and its
                // table also exist and are dropped as well.
                frameworkDrop.Add(dropOldTriggerServer);
                //// Drop procedure

                frameworkDrop.Add(dropExcludedOldProcedure);

                //// Drop tables

                frameworkDrop.Add(dropExcludedTable);
            }

            // These objects exist in every old version, so they are dropped whatever the version
            // is.
            frameworkDrop.Add(dropOldProcedure);

            frameworkDrop.Add(dropUserMappingsTable);
            frameworkDrop.Add(dropObjectsTable);
            frameworkDrop.Add(dropLogTable);
            frameworkDrop.Add(dropPoliciesTable);

            return frameworkDrop;
        }

        /// <summary>
        /// Find all linked framework with source control
        /// </summary>
        private void FindSharedDatabasesForUpgrade()
        {
            ////<<!--For each linked database with source control will be extract framework version--!>>
            ////<<!--If that version is not the same as installed version of framework, than database will be stored in list for upgrade--!>>
            foreach (IScInfoWrapper db in m_linkedDatabases)
            {
                // frVersion starts at zero for each database, so a database with an empty version
                // value gets zero.
                decimal frVersion = default(decimal);
                // Dedicated databases never take part in the shared upgrade.
                if (db.SCInfo.ScConnectionInfo.DatabaseModel != DatabaseModel.DedicatedDatabaseModel)
                {
                    string frameworkDatabase = GetFrameworkLocation(db);

                    //// If framework is not found skip database and continue with next
                    if (string.IsNullOrEmpty(frameworkDatabase))
                    {
                        continue;
                    }

                    string versionQuery = string.Format("USE [{0}]", frameworkDatabase);
                    versionQuery += string.Format(" select value from sys.extended_properties p where name = 'version' and major_id = object_id('{0}')", OLD_OBJECTS_TABLE);
                    try
                    {
                        // The version is stored as an extended property on the old objects table;
                        // a missing property yields null.
                        string versionValue = (string)m_sqlDataContext.ExecuteScalar(versionQuery);
                        if (!string.IsNullOrEmpty(versionValue))
                        {
                            // Invariant culture makes a value such as "1.3" parse the same on any
                            // locale.
                            frVersion = Convert.ToDecimal(versionValue, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            LogHelper.LogWarning(string.Format("Value of current version of framework objects for database: {0} is empty or null!", db.Database));
                        }

                        // Any version below 1.4, including zero for an unread version, schedules
                        // the database for upgrade.
                        if (FrameworkVersion.NEW_FRAMEWORK_VERSION > frVersion)
                        {
                            db.FrameworkVersion = frVersion;
                            m_databasesForUpgrade.Add(db);
                            LinkedDatabaseNames.Add(db.Database);
                        }
                    }
                    catch (SqlException ex)
                    {
                        // A query failure only skips this database, so the search continues with
                        // the rest.
                        LogHelper.LogException("UpgradeFramework::CheckAndUpgradeDatabases: Getting framework version failed ", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Method extract framework location for framework version 1.3.
        /// In framework version 1.3 objects can be placed in different database, and
        /// location of framework is specified in description of trigger.
        /// </summary>
        /// <param name="db">Database for which we searching framework location</param>
        /// <returns>Return name of database in which framework objects is placed</returns>
        private string GetFrameworkLocation(IScInfoWrapper db)
        {
            string frameworkLocation = string.Empty;

            if (db.FrameworkVersion < Resource.INSTALLED_FRAMEWORK_VERSION_1_3)
            {
                // The trigger description holds the framework database name in square brackets.
                string getFrameworkLocation = string.Format("USE [{2}]; SELECT value FROM fn_listextendedproperty('{0}', 'trigger', '{1}', default, default, default, default);", "SelsaRen Description", OLD_TRIGGER_NAME, EscapeIdentifier(db.Database));
                try
                {
                    string extendedPropertyValue = (string)m_sqlDataContext.ExecuteScalar(getFrameworkLocation);
                    if (!string.IsNullOrEmpty(extendedPropertyValue))
                    {
                        // Takes the text between the first pair of brackets; a description without
                        // brackets gives an empty location, and that database is skipped.
                        frameworkLocation = Regex.Match(extendedPropertyValue, @"(?<=\[).+?(?=\])").Value;
                    }
                }
                catch (SqlException ex)
                {
                    LogHelper.LogException("GetFrameworkLocation", ex);
                }
            }
            else
            {
                // For 1.3 and later the shared schema name is returned as the location.
                frameworkLocation = Resource.SHARED_SCHEMA_NAME;
            }

            return frameworkLocation;
        }

        /// <summary>
        /// Escapes closing brackets in a name that is placed inside square brackets.
        /// </summary>
        /// <param name="name">Database name</param>
        /// <returns>Escaped name</returns>
        private static string EscapeIdentifier(string name)
        {
            // Doubling "]" keeps a name intact inside [ ]; for example "a]b" becomes "a]]b".
            return name == null ? null : name.Replace("]", "]]");
        }
    }
}
