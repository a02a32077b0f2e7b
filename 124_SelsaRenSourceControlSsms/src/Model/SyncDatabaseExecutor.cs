/*
 * Runs the apply-to-database phase of a sync as a progress-step executor. The constructor sorts
 * the incoming changes: static data only raises a flag, MigrationScripts entries of type All are
 * kept apart, and everything else goes to the IApplyChangesToDatabase engine. StartWork applies
 * the schema changes, then static data if the engine prepared tables for it. It then records the
 * applied state, commits the database settings and finally applies the migration scripts, deleting
 * the temporary folder whatever happens. Cancellation is checked from the engine's progress
 * callbacks and from the static data updater.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControl.StaticData;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.Model
{
    class SyncDatabaseExecutor : ExecutorBase
    {
        private readonly IApplyChangesToDatabase m_applyChanges;
        private readonly IList<ICommitPageObject> m_changesForDatabase;
        /// <summary>
        /// Set when any change is static data; such changes are kept in neither list.
        /// </summary>
        private readonly bool m_staticCheckedObjectsCollection;
        private readonly IStaticDataUpdater m_staticDataUpdater;
        private readonly ISqlDataContext m_sqlDataContext;
        /// <summary>
        /// Holds the All-type entries whose path starts with "MigrationScripts"; they are applied
        /// last through ApplyChangesToScripts.
        /// </summary>
        private readonly IList<ICommitPageObject> m_changesForCustomScripts = new List<ICommitPageObject>();
        public SyncDatabaseExecutor(IEnumerable<ICommitPageObject> changesForDatabase, IApplyChangesToDatabase applyChanges, IStaticDataUpdater staticDataUpdater, IFileSystem fileSystem, ISqlDataContext sqlDataContext) : base(applyChanges.Dmi, fileSystem)
        {
            m_applyChanges = applyChanges;
            m_staticDataUpdater = staticDataUpdater;
            m_sqlDataContext = sqlDataContext;
            m_changesForDatabase = new List<ICommitPageObject>();
            foreach (var commitPageObject in changesForDatabase)
            {
                if (commitPageObject.ObjectType == SqlObjClass.StaticData)
                {
                    m_staticCheckedObjectsCollection = true;
                } 
                else if (commitPageObject.ObjectType == SqlObjClass.All && commitPageObject.ObjectPath.StartsWith("MigrationScripts"))
                {
                    m_changesForCustomScripts.Add(commitPageObject);
                }
                else
                {
                    m_changesForDatabase.Add(commitPageObject);
                }
            }

            // The updater calls back here to check for cancel and to log.
            m_staticDataUpdater.CheckIfCancel += StaticDataHelperCheckIfCancel;
            m_staticDataUpdater.Logging += OnLogging;
        }

        public string SyncExecutionErrors => m_applyChanges.SyncExecutionErrors;

        /// <summary>
        /// Steps are added in the order StartWork runs them and only for work that exists; the
        /// completed step is always last.
        /// </summary>
        public override List<string> InitializeSteps()
        {
            if (m_changesForCustomScripts.Any())
            {
                Steps.Add("Committing migration scripts to database");
            }

            if (m_changesForDatabase.Any())
            {
                Steps.Add(GuiStrings.SYNC_SC_DATABASE_APPLY_CHANGES_TO_DB);
            }
            
            if (m_staticCheckedObjectsCollection)
            {
                m_staticDataUpdater.InitializeProgressStep(GuiStrings.SYNC_SC_DATABASE_APPLY_STATIC_CHANGES_TO_DB);
                Steps.Add(GuiStrings.SYNC_SC_DATABASE_APPLY_STATIC_CHANGES_TO_DB);
            }

            Steps.Add(GuiStrings.SYNC_SC_DATABASE_COMPLETED);

            return Steps;
        }

        /// <summary>
        /// Start sync 
        /// </summary>
        /// <returns>Returns true if there are errors</returns>
        public override bool StartWork()
        {
            try
            {
                ProgressUpdate.StartStep(100);
                try
                {
                    // The engine reports progress through DbProgressChanged, which throws when a
                    // cancel is detected. Any exception is logged and replaced by a generic
                    // InvalidOperationException.
                    m_applyChanges.ChangesApplied(DbProgressChanged);
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("ChangesApplied failed with exception", ex);
                    throw new InvalidOperationException("Changes were not applied");
                }

                // Errors recorded without an exception also stop the sync before static data and
                // the bookkeeping below.
                if (!string.IsNullOrEmpty(m_applyChanges.SyncExecutionErrors))
                {
                    throw new InvalidOperationException("Changes were not applied");
                }

                // Static data runs only when the engine prepared tables for it; the cancel check
                // just before it throws if cancel is detected.
                if (m_applyChanges.PrepareTableForDataUpdate())
                {
                    ProgressUpdate.StartStep(0);
                    CancelSyncDatabase();
                    m_applyChanges.StaticDataChangesApplied(this, m_staticDataUpdater);
                }
                ProgressUpdate.StartStep(0);
                // Dedicated databases update the last changes folder; otherwise a latest query is
                // run for each non-static change against the current database name.
                if (Dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel)
                {
                    UpdateLastChangesFolderOnSuccessfulApplyToDatabase(m_changesForDatabase);
                }
                else
                {
                    foreach (var commitPageObject in m_changesForDatabase)
                    {
                        if (commitPageObject.ObjectType != SqlObjClass.StaticData)
                        {
                            SsmsHelper.GetLatestQuery(commitPageObject, m_sqlDataContext, Dmi.DatabaseInfo.DatabaseName);
                        }
                    }
                }

                m_applyChanges.CommittedOperation();

                var dbSettingsInfo = Dmi.LoadDatabaseSettingsInfo();
                PrepareForCommitDatabaseSettingsInfo(ActionType.CommitToSourceControl, dbSettingsInfo);

                // Migration scripts go last, only after the database changes succeeded.
                if (m_changesForCustomScripts.Any())
                {
                    ApplyChangesToScripts(m_changesForCustomScripts, ScriptsType.MigrationScripts);
                }
            }
            finally
            {
                // The temporary folder is removed whether the sync succeeded or threw.
                DeleteTemporaryFolder();
            }

            return false;
        }
        private void CancelSyncDatabase()
        {
            // Throws ArgumentException when IfCanceling() returns false; the exception unwinds out
            // of whichever apply call is running.
            if (!IfCanceling())
            {
                throw new ArgumentException("Canceled by user");
            }
        }

        /// <summary>
        /// DbProgressChanged
        /// </summary>
        /// <param name="sender">The sender instance of the event</param>
        /// <param name="e">The arguments of the event</param>
        private void DbProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CancelSyncDatabase();
            ProgressUpdate.SetProgress(e.ProgressPercentage);
        }

        private void StaticDataHelperCheckIfCancel(IStaticDataUpdater helper)
        {
            // When IfCanceling() returns false, the updater's transaction is rolled back instead
            // of an exception being thrown.
            if (!IfCanceling())
            {
                helper.RollbackTransaction();
            }
        }
        /// <summary>
        /// Log information about query/message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        private void OnLogging(string message, Exception exception)
        {
            if (exception != null)
            {
                LogHelper.LogException(message, exception);
            }
            else
            {
                LogHelper.LogInformation(message);
            }
        }

        public override void CancelWork()
        {
            // Cancel only closes the progress window.
            ProgressBar.Close();
        }
    }
}
