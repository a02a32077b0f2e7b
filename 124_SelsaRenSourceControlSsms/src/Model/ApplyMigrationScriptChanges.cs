/*
 * Checks pending migration scripts against a scratch database and builds the sync that should run
 * together with them. The constructor splits the incoming changes into custom-script changes (type
 * All) and the objects being applied (any type except Unknown). It also finds script files in
 * source control that are not yet in the committed folder. GetMigrationScriptsToExecute creates a
 * database on the server named by the mapping's connection string and syncs the local objects into
 * it. It then runs the scripts that must go first, reloads the database, and diffs it against the
 * remote scripter, passing both groups of scripts as options. The scratch database is dropped in a
 * finally block. Execution errors are held in one shared StringBuilder that later steps check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using SelsaRen.SourceControlTool;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.DatabaseUpdater;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControlUI;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using SQLScripterTypes = SelsaRen.Common.Scripting.Scripting;
using System.Data.SqlClient;
using SelsaRen.SourceControl.Ssms.Properties;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class ApplyMigrationScriptChanges : IExecuteMigrationScripts
    {
        private readonly IDatabaseMappingInfo m_dmi;
        private readonly ISqlDatabase m_database;

        /// <summary>
        /// Either null or a non-empty list of file paths, because CheckIfThereAreMigScriptsToBeExec
        /// never returns an empty list.
        /// </summary>
        private readonly List<string> m_migScriptsToBeExecuted;
        private readonly MigrationScriptsCommon m_migrationScriptsCommon;

        /// <summary>
        /// Stays null until some execution reports errors. ExecuteScripts replaces it rather than
        /// appending, so only the most recent errors are kept.
        /// </summary>
        private StringBuilder m_sbSyncExecutionErrors;

        /// <summary>
        /// Holds (type, schema, name) for every non-Unknown change. SetOrderOfExecution removes
        /// renamed targets from it, and the remaining list becomes the object filter for the final
        /// diff.
        /// </summary>
        private readonly List<Tuple<SqlObjClass, string, string>> m_objThatAreBeingAppliedToDb =
            new List<Tuple<SqlObjClass, string, string>>();

        private readonly List<ICommitPageObject> m_changesForCustomScripts = new List<ICommitPageObject>();

        public ApplyMigrationScriptChanges(IDatabaseMappingInfo dmi, IEnumerable<ICommitPageObject> changesForDatabase,
            ISqlDatabase database, IFileSystem fileSystem)
        {
            m_dmi = dmi;
            m_database = database;
            m_migrationScriptsCommon = new MigrationScriptsCommon(fileSystem);

            m_migScriptsToBeExecuted = CheckIfThereAreMigScriptsToBeExec(dmi);

            foreach (var cpo in changesForDatabase)
            {
                // custom script
                if (cpo.ObjectType == SqlObjClass.All)
                {
                    m_changesForCustomScripts.Add(cpo);
                }

                // migration scripts shouldn't be taken in account
                if (cpo.ObjectType != SqlObjClass.Unknown)
                {
                    m_objThatAreBeingAppliedToDb.Add(new Tuple<SqlObjClass, string, string>(cpo.ObjectType, cpo.Schema,
                        cpo.Name));
                }
            }
        }


        #region Public interface

        public bool ExecuteMigrationScripts
        {
            // True only when at least one uncommitted script file exists and the commit also
            // contains at least one custom-script change.
            get { return m_migScriptsToBeExecuted != null && m_migScriptsToBeExecuted.Any() && m_changesForCustomScripts.Any(); }
        }

        public string SyncExecutionErrors
        {
            get { return m_sbSyncExecutionErrors?.ToString(); }
        }

        public IDiffOperations GetMigrationScriptsToExecute(IDatabaseMappingInfo dmi, IScripting scripterRemote,
            ProgressChangedEventHandler dbProgressChangedAction)
        {
            // Script contents are loaded before any database is created, so a load failure leaves
            // nothing on the server to clean up.
            var migScriptContents = m_migrationScriptsCommon.LoadMigrationScriptContents(m_migScriptsToBeExecuted);

            var builder = new SqlConnectionStringBuilder(m_dmi.DatabaseInfo.ConnectionString);
            var initialCatalog = m_database.DatabaseName;
            // The catalog is cleared so that connections made from this builder go to the server
            // rather than to a particular database. The saved name is set back into the builder
            // only when the scratch database is reloaded.
            builder.InitialCatalog = string.Empty;


            #region TEMP CREATE DB

            // This call sits outside the try block, so if creation fails the finally block does
            // not attempt a drop.
            var tempDb = CreateTempDatabase(builder, initialCatalog);

            #endregion

            #region Sync TEMP Db

            try
            {
                // creating a scripter to reload
                var scripterTempDb = ReloadTempDatabase(builder, initialCatalog);

                // Every object of the local scripter is pushed into the empty scratch database,
                // which gives the migration scripts a schema to run against.
                SyncDatabases(dmi.DatabaseInfo.GetScripter(), scripterTempDb, dbProgressChangedAction);

                // The database is reloaded after the sync so that the rename checks in
                // SetOrderOfExecution can see the objects that were just created.
                scripterTempDb = ReloadTempDatabase(builder, initialCatalog);

                #endregion

                var migToBeExecutedFirst = new StringBuilder();
                var migToBeExecutedLast = new StringBuilder();

                // Any error from the sync stops the process before any migration script runs.
                if (m_sbSyncExecutionErrors?.Length > 0)
                    throw new ArgumentException(GuiStrings.MIG_SCRIPTS_VALIDATION_FAILED);

                SetOrderOfExecution(migScriptContents, scripterTempDb, migToBeExecutedFirst, migToBeExecutedLast);

                RunMigrationScripts(migToBeExecutedFirst, dbProgressChangedAction);

                // creating a scripter to reload
                scripterTempDb = ReloadTempDatabase(builder, initialCatalog);

                return GetReminderScript(scripterTempDb, scripterRemote, migToBeExecutedFirst.ToString(),
                    migToBeExecutedLast.ToString());
            }
            finally
            {
                // The catalog is reset so that the dropping connection is not attached to the
                // database it drops.
                builder.InitialCatalog = string.Empty;
                var dropCn = new Microsoft.Data.SqlClient.SqlConnection(builder.ConnectionString);
                try
                {
                    new Server(new ServerConnection(dropCn)).Databases[tempDb.Name].Drop();
                }
                finally
                {
                    dropCn.Close();
                    Microsoft.Data.SqlClient.SqlConnection.ClearPool(dropCn);
                    dropCn.Dispose();
                }
            }
        }

        #endregion

        #region Private methods

        // phase 1. run mig scripts that are supported to be ran even if there is no objects on db (drop/add constraints ...)
        private void RunMigrationScripts(StringBuilder migToBeExecutedFirst,
            ProgressChangedEventHandler dbProgressChangedAction)
        {
            if (migToBeExecutedFirst.ToString().Length == 0)
                return;

            ExecuteScripts(migToBeExecutedFirst.ToString(), dbProgressChangedAction);

            // The field is only ever assigned a non-empty error text, so a non-null value here
            // means errors were reported, either by this run or by an earlier one.
            if (m_sbSyncExecutionErrors != null)
                throw new ArgumentException(GuiStrings.MIG_SCRIPTS_EMPTY_DB_FAILED);
        }

        private bool SyncDatabases(IScripting scripterLocal, IScripting scripterTempDb,
            ProgressChangedEventHandler dbProgressChangedAction)
        {
            // The scratch database is the base of the diff, and the local scripter is the target.
            var diffUpdater = new DiffUpdater(scripterTempDb) {ComparisonOptions = m_dmi.ComparisonOptions};

            // Every local object is listed, so the generated script covers all of them rather than
            // a subset.
            var droppedObjects = scripterLocal.Objects.Cast<SqlObject>().Select(localObject => 
                new Tuple<SqlObjClass, string, string>(localObject.ObjectClass, localObject.Owner, localObject.Name)).ToList();


            diffUpdater.GenerateCompleteSyncScript(scripterLocal, droppedObjects, new List<Tuple<string, string,
                string>>(), new MigrationScriptOptions(true, true, string.Empty, string.Empty));

            // When the diff produces no summaries nothing is executed and the method returns
            // false. Otherwise it returns true after execution.
            if (diffUpdater.Summaries.Length == 0)
                return false;

            ExecuteScripts(diffUpdater.SyncScript, dbProgressChangedAction);
            return true;
        }

        private void SetOrderOfExecution(IEnumerable<MigrationScriptContent> migScriptContents,
            IScripting scripterTempDb, StringBuilder migToBeExecutedFirst, StringBuilder migToBeExecutedLast)
        {
            foreach (var migScriptContent in migScriptContents)
            {
                // check if this file is in the commit package
                var cpo = m_changesForCustomScripts.Find(cpoInner => cpoInner.MigrationScriptGuid.Equals(migScriptContent.UniqueId) ? true : false);

                if (cpo == null)
                    continue;

                // if there is an old name, check firstly does that object exist on Db
                if (!string.IsNullOrEmpty(migScriptContent.OldFullyQualifiedName))
                {
                    // if the object with old name doesn't exist there is nothing to be applied 
                    // (for example user wants to rename a stored procedure with wrong name normStudent before attempting to commit it)
                    var splitOldFullyQualifiedName = migScriptContent.OldFullyQualifiedName.Split('.');
                    var objFound = scripterTempDb.GetObject(migScriptContent.SqlObjType, splitOldFullyQualifiedName[0], splitOldFullyQualifiedName[1]);
                    if (objFound == null)
                        continue;

                    // A rename script always goes in the first group, so it runs before the final
                    // diff is computed.
                    migToBeExecutedFirst.Append(migScriptContent.Script);

                    var splitByDotNewName = migScriptContent.FullyQualifiedName.Split('.');

                    // if there is renamed or edited object with new name, remove that object from sync
                    var cpoToBeRemoved = m_objThatAreBeingAppliedToDb.Find(cpoToBeRemovedInner =>
                        cpoToBeRemovedInner.Item1.Equals(objFound.ObjectClass) &&
                        cpoToBeRemovedInner.Item2.Equals(splitByDotNewName[0]) &&
                        cpoToBeRemovedInner.Item3.Equals(splitByDotNewName[1])
                        ? true
                        : false);

                    if (cpoToBeRemoved != null)
                    {
                        m_objThatAreBeingAppliedToDb.Remove(cpoToBeRemoved);
                    }
                }
                else
                {
                    // A script without an old name and with DeploymentOrder 0 runs first. Any
                    // other order value places it in the group that runs last.
                    if (migScriptContent.DeploymentOrder == 0)
                    {
                        migToBeExecutedFirst.Append(migScriptContent.Script);
                    }
                    else
                    {
                        migToBeExecutedLast.Append(migScriptContent.Script);
                    }
                }
            }
        }

        private void ExecuteScripts(string syncScript, ProgressChangedEventHandler databaseProgressChangedAction)
        {
            try
            {
                // The handler is attached before Execute so that progress from this script reaches
                // the caller.
                m_database.ProgressChanged += databaseProgressChangedAction;
                m_database.Execute(syncScript);
            }
            finally
            {
                // Errors are read in the finally block, so they are captured even when Execute
                // throws.
                var errorsInSync = m_database.CheckErrors();

                if (!string.IsNullOrEmpty(errorsInSync))
                {
                    m_sbSyncExecutionErrors = new StringBuilder(errorsInSync);
                }

                // m_database is disposed after every call, including each call made by this class.
                m_database.Dispose();
            }
        }

        private SQLScripterTypes ReloadTempDatabase(SqlConnectionStringBuilder builder, string initialCatalog)
        {
            // managed to arrive here, create a scripter
            var scripterTempDb = new SQLScripterTypes();

            // The saved name is set back into the builder here, so this connection targets the
            // scratch database.
            builder.InitialCatalog = initialCatalog;

            var cn = new SqlConnection(builder.ConnectionString);
            try
            {
                if (cn.State == System.Data.ConnectionState.Closed)
                {
                    cn.Open();
                }

                scripterTempDb.Init(cn);

                scripterTempDb.Reload();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Failed to reload remote db: ", ex);
                // Any failure during open, init or reload is logged, and a generic
                // ArgumentException replaces the original exception.
                throw new ArgumentException("Failed to reload remote db");
            }
            finally
            {
                cn.Close();
                // Clearing the pool keeps no pooled connection attached to the scratch database,
                // which is dropped later.
                SqlConnection.ClearPool(cn);
                cn.Dispose();
            }
            return scripterTempDb;
        }

        private Database CreateTempDatabase(SqlConnectionStringBuilder builder, string initialCatalog)
        {
            // The builder's catalog is empty at this point, so this connection goes to the server,
            // and the new database is created there under initialCatalog.
            var cn = new Microsoft.Data.SqlClient.SqlConnection(builder.ConnectionString);
            Server sv = new Server(new ServerConnection(cn));
            Database tempDb = new Database(sv, initialCatalog);
            try
            {
                tempDb.Create();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Failed to create temp db: ", ex);
                throw new ArgumentException("Failed to create temp db");
            }
            finally
            {
                cn.Close();
                Microsoft.Data.SqlClient.SqlConnection.ClearPool(cn);
                cn.Dispose();
            }
            return tempDb;
        }

        private DiffUpdater GetReminderScript(IScripting scripterTempDb, IScripting scripterRemote,
            string migScriptToBeExecutedFirst, string migScriptToBeExecutedLast)
        {
            var diffUpdater = new DiffUpdater(scripterTempDb) {ComparisonOptions = m_dmi.ComparisonOptions};

            // The diff runs from the scratch database to the remote scripter and is limited to the
            // pruned object list. Both script groups travel inside MigrationScriptOptions.
            diffUpdater.GenerateCompleteSyncScript(scripterRemote, m_objThatAreBeingAppliedToDb, new List<Tuple<string, string,
                string>>(), new MigrationScriptOptions(false, false, migScriptToBeExecutedFirst, migScriptToBeExecutedLast));

            return diffUpdater;
        }

        private List<string> CheckIfThereAreMigScriptsToBeExec(IDatabaseMappingInfo dmi)
        {
            List<string> commitedScripts = null;
            List<string> scriptsInSourceControl;

            // Expects a folder named MigrationScripts under the source-control path. If the folder
            // is missing, or its file list is null, the method returns null.
            var path = dmi.SourceControlPath + "\\" + "MigrationScripts";
            if (System.IO.Directory.Exists(path))
            {
                scriptsInSourceControl = m_migrationScriptsCommon.GetMigScriptFiles(path);

                if (scriptsInSourceControl == null)
                    return null;
            }
            else
                return null;

            if (System.IO.Directory.Exists(dmi.MigrationScriptsPath))
                commitedScripts = m_migrationScriptsCommon.GetMigScriptFiles(dmi.MigrationScriptsPath);

            var scripts = new List<string>();

            if (commitedScripts != null)
            {
                // Keeps the source-control files that the comparer finds absent from the committed
                // folder. For example, with source files A, B and C and committed file A, the
                // result is B and C.
                var notCommitedMigrationScripts = scriptsInSourceControl.Except(commitedScripts, new MigrationScriptsComparer());

                var ncms = notCommitedMigrationScripts as IList<string> ?? notCommitedMigrationScripts.ToList();
                if (!ncms.Any())
                    return null;
                scripts.AddRange(ncms.ToList());
            }
            else
            {
                // With no committed folder or list, every source-control script counts as pending.
                scripts.AddRange(scriptsInSourceControl);

                if (!scripts.Any())
                    return null;
            }

            return scripts;
        }

        #endregion

    }
}
