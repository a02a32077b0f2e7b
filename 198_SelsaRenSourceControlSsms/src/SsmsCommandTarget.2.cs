/*
 * Builds, installs and removes the database-level monitoring objects that back source control, and
 * feeds the background check for object changes. ExtractTriggerQuery reads embedded SQL templates
 * and fills them into keyed batches. It picks the templates by script compatibility level and by
 * dedicated or shared model. RemoveFrameworkObjectsInSharedModel deletes the current user's
 * mapping in the shared database. It then either drops the shared tables, procedure and trigger,
 * or just clears that user's check-out and lock flags. SaveInfoOnAllObjectsFromDb writes one row
 * per mapped object into the shared objects table. TimerElapsed restarts a CheckForChange task
 * held in the static s_changesListener field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Extensibility;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Timers;
using Microsoft.SqlServer.Management.Smo;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using System.Runtime.ExceptionServices;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using System.Threading.Tasks;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Properties;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Ssms.MonitorObjects;

namespace SelsaRen.SourceControl.Ssms
{
    /// <summary>
    /// The object for implementing an Add-In.
    /// </summary>
    #region class SsmsCommandTarget
    public sealed partial class SsmsCommandTarget : IDisposable, IDTExtensibility2, IDTCommandTarget
    {
        /// <summary>
        /// Extracts specific query regarding server compatibility
        /// </summary>
        /// <param name="dbModel">The model</param>
        /// <param name="targetDatabase">Target database</param>
        /// <returns>Query state for execution</returns>
        private Dictionary<string, string> ExtractTriggerQuery(Scripting scripting, SsmsNodeContext context, DatabaseModel dbModel, string targetDatabase)
        {
            // Any exception in building the batches is logged and the method returns null, so
            // callers must test for null. Such exceptions include a failed mapping lookup, a
            // missing resource or a template whose placeholders don't match its arguments.
            try
            {
                // Mapping of the node's own database; only its DatabaseName is used, in the
                // shared-model DISABLE statement below.
                DatabaseMappingInfo current = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
                // Only DatabaseModel.Shared takes the shared branches; every other model value is
                // treated as dedicated.
                bool isShared = DatabaseModel.Shared == dbModel;

                // Templates are embedded resources addressed by full namespace-qualified names. A
                // renamed script or namespace makes the lookup fail, which lands in the outer
                // catch.
                Assembly a = Assembly.GetExecutingAssembly();

                //Determine Sql Version
                ScriptCompatibilityLevel dbVersion = scripting.FormatProvider.Options.ScriptCompatibility;
                
                // Keys are constants or fixed strings and Dictionary.Add throws on a duplicate, so
                // each key may be added only once per call.
                Dictionary<string, string> queryList = new Dictionary<string, string>();

                string targetDbName = context.Database;
                // SQL2008 compatibility covers both 2008 and 2008 R2, so only that level needs a
                // round trip to the server to tell them apart.
                bool is2008R2 = false;
                if (dbVersion == ScriptCompatibilityLevel.SQL2008)
                {

                    using (var connection = new SqlConnection(context.ConnectionString))
                    {
                        connection.Open();
                        string getVersion = "SELECT @@VERSION";
                        using (SqlCommand dbVersionCommand = new SqlCommand(getVersion, connection))
                        {
                            try
                            {
                                // ExecuteScalar returns the first column of the first row. A
                                // version text containing 10.50 marks R2; text like 10.0.x leaves
                                // is2008R2 false and selects the plain 2008 script.
                                string versionResult = dbVersionCommand.ExecuteScalar() as string;
                                if (versionResult.Contains("10.50"))
                                {
                                    is2008R2 = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogException("Unable to determine SQL Server 2008 version! Default is 2008 R2!", ex);
                                // Any failure of the version query, including an open connection
                                // error outside this try, is handled differently: only exceptions
                                // thrown here fall back to the R2 script.
                                is2008R2 = true;
                            }
                        }
                    }
                }
                string readTriggerName = string.Empty;
                string selectedTriggerFormat = string.Empty;
                // A level not listed here leaves both names empty, so the resource lookup below
                // fails and the method returns null through the outer catch.
                switch (dbVersion)
                {
                    case Common.Scripting.ScriptCompatibilityLevel.SQL2005:
                        readTriggerName = TRIGGER2005;
                        selectedTriggerFormat = isShared ? "SelsaRen.SourceControl.Ssms.Scripts.SharedSCTrigger2005.sql" : "SelsaRen.SourceControl.Ssms.Scripts.VersionTrigger2005.sql";
                        break;
                    case Common.Scripting.ScriptCompatibilityLevel.SQL2008:
                        if (is2008R2)
                        {
                            readTriggerName = TRIGGER2008_R2;
                            selectedTriggerFormat = isShared ? "SelsaRen.SourceControl.Ssms.Scripts.SharedSCTrigger2008R2.sql" : "SelsaRen.SourceControl.Ssms.Scripts.VersionTrigger2008R2.sql";
                        }
                        else
                        {
                            readTriggerName = TRIGGER2008;
                            selectedTriggerFormat = isShared ? "SelsaRen.SourceControl.Ssms.Scripts.SharedSCTrigger2008.sql" : "SelsaRen.SourceControl.Ssms.Scripts.VersionTrigger2008.sql";
                        }
                        break;
                    // 2012 and 2014 share one trigger script and one dictionary key.
                    case Common.Scripting.ScriptCompatibilityLevel.SQL2012:
                    case Common.Scripting.ScriptCompatibilityLevel.SQL2014:
                        readTriggerName = TRIGGER2012;
                        selectedTriggerFormat = isShared ? "SelsaRen.SourceControl.Ssms.Scripts.SharedSCTrigger2012.sql" : "SelsaRen.SourceControl.Ssms.Scripts.VersionTrigger2012.sql";
                        break;
                }
                // USE_STATEMENT is a string constant, so adding 1 yields a key ending in 1,
                // distinct from the key ending in 2 added in the shared branch. The batch switches
                // to the monitored database so the trigger is created there.
                queryList.Add(USE_STATEMENT + 1, String.Format("USE [{0}]", targetDbName));

                StreamReader sr;
                if (false == isShared)
                {
                    sr = new StreamReader(a.GetManifestResourceStream(selectedTriggerFormat));
                    // The dedicated template gets two arguments: the trigger name as {0} and the
                    // full dedicated monitor table name as {1}.
                    queryList.Add(readTriggerName, String.Format(sr.ReadToEnd(), Resource.DB_MONITOR_TRIGGER, Resource.DEDICATED_MONITOR_TABLE_FULL_NAME));
                }
                else
                {
                    sr = new StreamReader(a.GetManifestResourceStream(selectedTriggerFormat));
                    // The shared template gets the trigger name plus three-part names in
                    // targetDatabase. For a targetDatabase of Central, the second argument is
                    // Central.dbo followed by the shared log table name, so the trigger writes
                    // across databases.
                    queryList.Add(readTriggerName, String.Format(sr.ReadToEnd(),
                        Resource.DB_MONITOR_TRIGGER,
                        String.Format("{0}.dbo.{1}", targetDatabase, Resource.SHARED_LOG_TABLE_NAME),
                        String.Format("{0}.dbo.{1}", targetDatabase, Resource.SHARED_OBJECTS_TABLE_NAME),
                        String.Format("{0}.dbo.{1}", targetDatabase, Resource.SHARED_POLICIES_TABLE_NAME)));

                    // Disables the monitor trigger inside the node's mapped database by switching
                    // to current.DatabaseName in the same batch.
                    queryList.Add(DISABLE_DEDICATEDTRIGGER, String.Format("USE [{0}]; {1} TRIGGER [{2}] ON DATABASE;", current.DatabaseName, "DISABLE", Resource.DB_MONITOR_TRIGGER));

                    // Records on the trigger, as an extended property named by
                    // EXTENDED_PROP_DESC_TRIGGER, which database holds the framework objects.
                    queryList.Add("ADD_EXTENDED_PROP_TRIGGER",
                        String.Format("EXEC sp_addextendedproperty @name = N'{2}', @value = N'Framework objs are placed in: [{0}]', @level0type ='trigger', @level0name ='{1}'",
                        targetDatabase, Resource.DB_MONITOR_TRIGGER, EXTENDED_PROP_DESC_TRIGGER));
                }

                if (false == isShared)
                {
                    // The dedicated model needs only a local log table; the shared model creates
                    // policies, objects, log and user-mapping tables plus an update procedure.
                    sr = new StreamReader(a.GetManifestResourceStream("SelsaRen.SourceControl.Ssms.Scripts.CreateDatabaseLogTable.sql"));
                    queryList.Add(DATABASELOGTABLE,
                        String.Format(sr.ReadToEnd(), Resource.INIT_CATALOG_FOR_MONITORED_TABLE, Resource.DEDICATED_MONITOR_TABLE_NAME, Resource.DEDICATED_MONITOR_TABLE_FULL_NAME,
                        Resource.COL_ID, Resource.COL_OBJECTID, Resource.COL_POSTTIME, Resource.COL_DATABASE_USER, Resource.COL_EVENT, Resource.COL_SCHEMANAME, Resource.COL_DATABASENAME,
                        Resource.COL_OBJNAME, Resource.COL_OBJTYPE, Resource.COL_NEWOBJNAME, Resource.COL_PARENTOBJNAME, Resource.COL_PARENTOBJTYPE, Resource.COL_TSQL, Resource.COL_XMLEVENT));
                }
                else
                {
                    // Each shared table template receives the target database, the short table
                    // name and the three-part name, then column names in the order the template's
                    // placeholders expect. Reordering these arguments changes the generated SQL.
                    sr = new StreamReader(a.GetManifestResourceStream("SelsaRen.SourceControl.Ssms.Scripts.CreatePoliciesTable.sql"));
                    queryList.Add(POLICIES_TABLE,
                        String.Format(sr.ReadToEnd(), targetDatabase, Resource.SHARED_POLICIES_TABLE_NAME, String.Format("{0}.dbo.{1}", targetDatabase, Resource.SHARED_POLICIES_TABLE_NAME),
                        Resource.COL_ID, Resource.COL_DATABASE_ID, Resource.COL_CHECK_OUT_BEFORE_EDIT, Resource.COL_LOCK_BEFORE_EDIT, Resource.COL_LOG_CHANGES));

                    sr = new StreamReader(a.GetManifestResourceStream("SelsaRen.SourceControl.Ssms.Scripts.CreateObjectsTable.sql"));
                    queryList.Add(OBJECTS_TABLE,
                        String.Format(sr.ReadToEnd(), targetDatabase, Resource.SHARED_OBJECTS_TABLE_NAME, String.Format("{0}.dbo.{1}", targetDatabase, Resource.SHARED_OBJECTS_TABLE_NAME), Resource.COL_ID,
                        Resource.COL_OBJNAME, Resource.COL_SCHEMANAME, Resource.COL_DATABASE_ID, Resource.COL_OBJTYPE, Resource.COL_IS_CHECKED_OUT, Resource.COL_IS_LOCKED, Resource.COL_IS_EDITED, Resource.COL_DATABASE_USER, Resource.COL_IS_DROPPED));


                    sr = new StreamReader(a.GetManifestResourceStream("SelsaRen.SourceControl.Ssms.Scripts.CreateLogTable.sql"));
                    queryList.Add(LOG_TABLE,
                        String.Format(sr.ReadToEnd(), targetDatabase, Resource.SHARED_LOG_TABLE_NAME, String.Format("{0}.dbo.{1}", targetDatabase, Resource.SHARED_LOG_TABLE_NAME), Resource.COL_ID,
                        Resource.COL_POSTTIME, Resource.COL_DATABASE_USER, Resource.COL_EVENT, Resource.COL_SCHEMANAME, Resource.COL_DATABASENAME, Resource.COL_OBJNAME, Resource.COL_OBJTYPE
                        , Resource.COL_NEWOBJNAME, Resource.COL_PARENTOBJNAME, Resource.COL_PARENTOBJTYPE, Resource.COL_TSQL, Resource.COL_XMLEVENT));

                    sr = new StreamReader(a.GetManifestResourceStream("SelsaRen.SourceControl.Ssms.Scripts.SharedSpForObjectsTable.sql"));

                    // Switches to targetDatabase so the following procedure batch runs in the
                    // shared database rather than the monitored one.
                    queryList.Add(USE_STATEMENT + 2, String.Format("USE [{0}]", targetDatabase));

                    queryList.Add(STORED_PROCEDURE_SHARED,
                        String.Format(sr.ReadToEnd(), Resource.SHARED_UPDATE_OBJECTS_PROCEDURE_NAME,
                        String.Format("{0}.dbo.{1}", targetDatabase, Resource.SHARED_OBJECTS_TABLE_NAME),
                        Resource.COL_IS_CHECKED_OUT, Resource.COL_IS_LOCKED, Resource.COL_IS_EDITED, Resource.COL_DATABASE_USER, Resource.COL_OBJNAME, Resource.COL_SCHEMANAME, Resource.COL_DATABASE_ID, Resource.COL_OBJTYPE));

                    // Tags the shared update procedure at schema dbo with the
                    // microsoft_database_tools_support extended property.
                    queryList.Add(EXTENDED_PROPERTY,
                        String.Format("EXEC sp_addextendedproperty @name = N'microsoft_database_tools_support',  @value = '<Hide , 1 Or 0, ?>', @level0type ='schema', @level0name ='dbo', @level1type = 'procedure', @level1name = {0}",
                        Resource.SHARED_UPDATE_OBJECTS_PROCEDURE_NAME));

                    // The user-mapping table is what RemoveFrameworkObjectsInSharedModel later
                    // reads to decide whether any user of a database id remains.
                    sr = new StreamReader(a.GetManifestResourceStream("SelsaRen.SourceControl.Ssms.Scripts.SharedSCUsersMappingsTable.sql"));
                    queryList.Add(USERS_MAPPING_TABLE, String.Format(sr.ReadToEnd(), targetDatabase, Resource.SHARED_USERS_MAPPINGS_TABLE_NAME, String.Format("{0}.dbo.{1}", targetDatabase, Resource.SHARED_USERS_MAPPINGS_TABLE_NAME),
                        Resource.COL_ID, Resource.COL_DATABASE_USER, Resource.COL_DATABASE_ID));
                }
                return queryList;
            }
            catch (Exception ex)
            {
                LogHelper.LogException(@"Error while trying to retrieve scripts for framework objects! ", ex);
            }
            return null;
        }

        /// <summary>
        /// Remove database trigger from any database and any versions
        /// </summary>
        private void RemoveDatabaseTrigger(SsmsNodeContext context)
        {
            // The connection string comes from a session built from the node's server, database
            // and credentials, so the drop runs in the node's database.
            var connectionCMI = new Common.Db.CurrentSession(context.Server, context.Database, context.IntegratedSecurity, context.UserName, context.Password);
            // The IF EXISTS guard makes this a no-op when the trigger is absent. parent_class = 0
            // limits the match to database-level DDL triggers.
            string deleteTriggerQuery =
                string.Format(@"IF EXISTS (SELECT * FROM sys.triggers
                                    WHERE parent_class = 0 AND name = '{0}')
                                    DROP TRIGGER {0}
                                    ON DATABASE;", Resource.DB_MONITOR_TRIGGER);
            using (SqlConnection connection = new SqlConnection(connectionCMI.ConnectionString))
            {
                using (var cmd = new SqlCommand(deleteTriggerQuery, connection))
                {
                    // Only SqlException is caught and logged; other exceptions propagate to the
                    // caller.
                    try
                    {
                        connection.Open();
                        cmd.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        LogHelper.LogException(@"SsmsCT::RemoveDatabaseTrigger: ", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Clean the backup data folder for current source control instance
        /// </summary>
        /// <param name="sourceControlPath">Path to the source control instance</param>
        private void RemoveDataFolder(string sourceControlPath)
        {
            try
            {
                DirectoryInfo dataDir = new DirectoryInfo(sourceControlPath);
                // Resets the directory's own attributes so a read-only flag on it doesn't block
                // deletion; the files inside are handled by Utility.
                dataDir.Attributes = FileAttributes.Normal;
                Utility.DeleteDirectoryWithReadOnlyFiles(dataDir);
            }
            catch (Exception ex)
            {
                // Deletion failures are only logged, so the folder may remain on disk afterwards.
                LogHelper.LogException("Unable to delete dedicated data folder:" + sourceControlPath, ex);
            }
        }

        /// <summary>
        /// Remove the framework objects from the shared database
        /// </summary>
        /// <param name="context">Node context</param>
        /// <param name="targetDatabase">Database that holds the framework objects</param>
        private void RemoveFrameworkObjectsInSharedModel(SsmsNodeContext context, string targetDatabase)
        {
            var connectionCMI = new Common.Db.CurrentSession(context.Server, context.Database, context.IntegratedSecurity, context.UserName, context.Password);
            Server smoServer;
            Database smoDatabase;
            try
            {
                // SMO objects are resolved before anything is changed; if this throws, the method
                // returns without touching the mapping table or trigger state.
                ServerConnection serverConnection = new ServerConnection(new SqlConnection(connectionCMI.ConnectionString));
                smoServer = new Server(serverConnection);
                smoDatabase = smoServer.Databases[targetDatabase];
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Unable to find db: ", ex);
                return;
            }

            // Deletes this user's mapping row, then selects up to two remaining mappings for the
            // node's database id. It ends with one row in a column named TriggerDelete: -1 when
            // none remain, 1 otherwise. The DELETE yields no result set, so the TOP(2) rows are
            // the first result and the flag is the second.
            string lastObject = string.Format
                    ("USE [{0}]\r\n" +
                    "DELETE FROM dbo.{2} WHERE {1} = @userName\r\n" +
	                "SELECT TOP(2) {1} FROM dbo.{2} WHERE {3} = DB_ID(@databaseName) \r\n" +
	                "IF @@ROWCOUNT = 0\r\n" +
	                "BEGIN\r\n" +
		            "    SELECT -1 AS {4};\r\n" +
	                "END \r\n" +
                    "ELSE\r\n" +
	                "BEGIN\r\n" +
		            "    SELECT 1 AS {4};\r\n" +
	                "END", targetDatabase, Resource.COL_DATABASE_USER, Resource.SHARED_USERS_MAPPINGS_TABLE_NAME, Resource.COL_DATABASE_ID, "TriggerDelete");

            // Stays 0 when the query fails; 0 is not below zero, so a failure takes the
            // reset-and-re-enable branch instead of dropping objects.
            int reasultTrigger = 0;
            using (var connection = (new SqlConnection(connectionCMI.ConnectionString)))
            using (var sqlDbLastObjectCommand = new SqlCommand(lastObject, connection))
            {
                sqlDbLastObjectCommand.Parameters.AddWithValue("@userName", context.UserName ?? string.Empty);
                sqlDbLastObjectCommand.Parameters.AddWithValue("@databaseName", context.Database ?? string.Empty);
                try
                {
                    connection.Open();
                    SqlDataReader result_reader = sqlDbLastObjectCommand.ExecuteReader();
                    // Skips the TOP(2) result set to reach the flag row.
                    result_reader.NextResult();
                    while (result_reader.Read())
                    {
                        reasultTrigger = Convert.ToInt32(result_reader["TriggerDelete"]);
                    }
                }
                catch (SqlException ex)
                {
                    LogHelper.LogException(@"SsmsCT::RTInSM: Error while droping framework obj ", ex);
                }
            }
            DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(context);
            // The trigger state is set to false for the current database first; only the else
            // branch sets it back to true, so after the last user leaves it stays off.
            SetTriggerStateForCurrentDatabase(false, dmi);

            // A value of -1 means no mapping for this database id remains, so the shared objects
            // are removed.
            if (reasultTrigger < 0)
            {
                // dropping table from SMO
                try
                {
                    // Drops run in order: tables, the procedure, then the trigger in the node's
                    // database. The first drop that throws skips all later ones, and the error is
                    // only logged.
                    smoDatabase.Tables[Resource.SHARED_POLICIES_TABLE_NAME].Drop();
                    smoDatabase.Tables[Resource.SHARED_LOG_TABLE_NAME].Drop();
                    smoDatabase.Tables[Resource.SHARED_OBJECTS_TABLE_NAME].Drop();
                    smoDatabase.Tables[Resource.SHARED_USERS_MAPPINGS_TABLE_NAME].Drop();
                    smoDatabase.StoredProcedures[Resource.SHARED_UPDATE_OBJECTS_PROCEDURE_NAME].Drop();
                    smoServer.Databases[context.Database].Triggers[Resource.DB_MONITOR_TRIGGER].Drop();
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(@"SsmsCT::RTInSM: Error while droping framework obj from SMO ", ex);
                }
            }
            else
            {
                //when only one user left, remove only the check in/out state
                 string sqlCommand = string.Format("USE [{0}] UPDATE dbo.{2} SET {3} = 0, {4} = 0 WHERE {1} = @userName",
                    targetDatabase, Resource.COL_DATABASE_USER, Resource.SHARED_OBJECTS_TABLE_NAME, Resource.COL_IS_CHECKED_OUT, Resource.COL_IS_LOCKED);

                 // Clears the checked-out and locked flags on every objects-table row of this
                 // user, with no filter on database id.
                 using (var connection = (new SqlConnection(connectionCMI.ConnectionString)))
                 using (var sqlDbLastObjectCommand = new SqlCommand(sqlCommand, connection))
                 {
                     sqlDbLastObjectCommand.Parameters.AddWithValue("@userName", context.UserName ?? string.Empty);
                     try
                     {
                         connection.Open();
                         sqlDbLastObjectCommand.ExecuteNonQuery();
                     }
                     catch (SqlException ex)
                     {
                         LogHelper.LogException(@"SsmsCT::RTInSM: Error while droping framework obj ", ex);
                     }
                 }
                // The mapping is fetched again before the trigger is re-enabled for the current
                // database.
                DatabaseMappingInfo dmiEnabled = WrapperContainer.GetDatabaseMapping(context);
                SetTriggerStateForCurrentDatabase(true, dmiEnabled);
            }
        }

        /// <summary>
        /// Method that check for change and launch the refresh of the UI
        /// </summary>
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // A new CheckForChange task starts only when the previous one has finished or faulted.
            // This keeps at most one running; ticks during a run are dropped, and the field must
            // already hold a task before the first tick.
            if (s_changesListener.IsCompleted || s_changesListener.IsFaulted)
            {
                s_changesListener = new Task(s_monitorObjects.CheckForChange);
                s_changesListener.Start();
            }
        }

        // SQL 2005 miss the VALUES statement in second place
        /// <summary>
        /// Save information about all objects from server to the framework objects
        /// </summary>
        /// <param name="session">Current session</param>
        /// <param name="targetDatabase">Target database</param>
        /// <param name="dmi">DMI class</param>
        private void SaveInfoOnAllObjectsFromDb(Common.Db.CurrentSession session, string targetDatabase, DatabaseMappingInfo dmi, bool isSQL2005)
        {
            // Header for the nine-column insert; repeated whenever a new INSERT statement must
            // begin.
            string headerQuery = string.Format("INSERT INTO {0}.dbo.{1} ({2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}) ",
                        targetDatabase,
                        Resource.SHARED_OBJECTS_TABLE_NAME,
                        Resource.COL_OBJNAME,
                        Resource.COL_SCHEMANAME,
                        Resource.COL_DATABASE_ID,
                        Resource.COL_OBJTYPE,
                        Resource.COL_IS_CHECKED_OUT,
                        Resource.COL_IS_LOCKED,
                        Resource.COL_IS_EDITED,
                        Resource.COL_DATABASE_USER,
                        Resource.COL_IS_DROPPED);

            StringBuilder allInfoQuery = new StringBuilder(headerQuery);
            Scripting scripting = dmi.GetScripter();
            // counter is the number of rows in the current INSERT statement.
            int counter = 0;
            foreach (ObjectMappingInfo omi in dmi.Objects.Values)
            {

                // After 999 rows a new INSERT header starts a fresh statement. For 2500 objects
                // this gives statements of 999, 999 and 502 rows, keeping each VALUES list within
                // SQL Server's 1000-row limit.
                if (counter == 999)
                {
                    allInfoQuery.AppendFormat("INSERT INTO {0}.dbo.{1} ({2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}) ",
                    targetDatabase,
                    Resource.SHARED_OBJECTS_TABLE_NAME,
                    Resource.COL_OBJNAME,
                    Resource.COL_SCHEMANAME,
                    Resource.COL_DATABASE_ID,
                    Resource.COL_OBJTYPE,
                    Resource.COL_IS_CHECKED_OUT,
                    Resource.COL_IS_LOCKED,
                    Resource.COL_IS_EDITED,
                    Resource.COL_DATABASE_USER,
                    Resource.COL_IS_DROPPED);
                    counter = 0;
                }


                if (counter == 0)
                {
                    // Name and schema are escaped and quoted; the database id from
                    // scripting.Description.Id is written as an unquoted number; the type is
                    // upper-cased; the three flags, the user and the dropped flag start as 0,
                    // empty and 0.
                    allInfoQuery.AppendFormat("VALUES ('{0}', '{1}', {2}, N'{3}', 0, 0, 0, N'{4}', 0) ",
                        EscapeSqlLiteral(omi.ObjectName),
                        EscapeSqlLiteral(omi.Schema),
                        scripting.Description.Id,
                        omi.ObjectType.ToString().ToUpper(),
                        string.Empty);
                    counter++;
                }
                else
                {
                    // With isSQL2005 every row after the first gets its own INSERT and VALUES;
                    // counter still advances, so at 999 the extra header just precedes another
                    // single-row statement.
                    if (isSQL2005)
                    {
                        allInfoQuery.AppendFormat("INSERT INTO {0}.dbo.{1} ({2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}) ",
                        targetDatabase,
                        Resource.SHARED_OBJECTS_TABLE_NAME,
                        Resource.COL_OBJNAME,
                        Resource.COL_SCHEMANAME,
                        Resource.COL_DATABASE_ID,
                        Resource.COL_OBJTYPE,
                        Resource.COL_IS_CHECKED_OUT,
                        Resource.COL_IS_LOCKED,
                        Resource.COL_IS_EDITED,
                        Resource.COL_DATABASE_USER,
                        Resource.COL_IS_DROPPED);
                        allInfoQuery.AppendFormat("VALUES ('{0}', '{1}', {2}, N'{3}', 0, 0, 0, N'{4}', 0) ",
                        EscapeSqlLiteral(omi.ObjectName),
                        EscapeSqlLiteral(omi.Schema),
                        scripting.Description.Id,
                        omi.ObjectType.ToString().ToUpper(),
                        string.Empty);
                    }
                    else
                    {
                        // On later versions further rows join the current statement as
                        // comma-separated row constructors.
                        allInfoQuery.AppendFormat(", ('{0}', '{1}', {2}, N'{3}', 0, 0, 0, N'{4}', 0) ",
                        EscapeSqlLiteral(omi.ObjectName),
                        EscapeSqlLiteral(omi.Schema),
                        scripting.Description.Id,
                        omi.ObjectType.ToString().ToUpper(),
                        string.Empty);
                    }
                    counter++;
                }
            }

            // Everything runs as one batch in one command. With no mapped objects the text is only
            // the header, execution raises a SqlException and that is logged.
            using (var connection = new SqlConnection(session.ConnectionString))
            using (var sqlDbTableCommand = new SqlCommand(allInfoQuery.ToString(), connection))
            {
                // The connection is opened outside the try, so an open failure propagates to the
                // caller rather than being logged here.
                if (connection.State == System.Data.ConnectionState.Closed)
                    connection.Open();
                try
                {
                    sqlDbTableCommand.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    LogHelper.LogException(ex);
                }
                finally
                {
                    if (connection.State == System.Data.ConnectionState.Open)
                        connection.Close();
                }
            }
        }

        /// <summary>
        /// Escapes a value for use inside a quoted SQL string literal
        /// </summary>
        private static string EscapeSqlLiteral(object value)
        {
            // Doubles single quotes so the value stays inside its literal, for example O'Brien
            // becomes O''Brien; a null value becomes an empty string.
            return Convert.ToString(value).Replace("'", "''");
        }
    }
    #endregion class
}
