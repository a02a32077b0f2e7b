/*
 * Applies a list of checked changes to the database, then the static table data when the list
 * holds any, and reports progress through the inherited progress updater. The constructor decides
 * once whether a static-data step exists. StartWork runs ApplyLabelToDatabase, which applies the
 * schema changes first, then the static data, and finally reloads the database settings info and
 * prepares it for a Sync action. Cancellation is checked from the progress callback and before the
 * static data step. The temporary folder is deleted after the work, whether it succeeds or fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.StaticData;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControl.SC;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class ApplyLabelToDatabaseExecutor : ExecutorBase
    {
        private readonly IList<ICommitPageObject> m_labelForDatabase;
        private readonly IApplyChangesToDatabase m_applyChanges;
        private readonly IStaticDataUpdater m_staticDataUpdater;
        /// <summary>
        /// True when at least one item has the StaticData object type; set only in the constructor
        /// and read by InitializeSteps.
        /// </summary>
        private readonly bool m_staticCheckedObjectsCollection;

        /// <summary>
        /// The base class receives applyChanges.Dmi, so applyChanges is dereferenced before the
        /// body runs and cannot be null.
        /// </summary>
        public ApplyLabelToDatabaseExecutor(IList<ICommitPageObject> changesForDatabase, IApplyChangesToDatabase applyChanges, IStaticDataUpdater staticDataUpdater, IFileSystem fileSystem) : base(applyChanges.Dmi, fileSystem)
        {          
            m_labelForDatabase = changesForDatabase;
            m_applyChanges = applyChanges;
            m_staticDataUpdater = staticDataUpdater;

            foreach (var item in changesForDatabase)
            {
                // Any single static-data item enables the table data step.
                if (item.ObjectType == SqlObjClass.StaticData)
                {
                    m_staticCheckedObjectsCollection = true;
                    break;
                }
            }

        }

        public string SyncExecutionErrors => m_applyChanges.SyncExecutionErrors;

        public IEnumerable<ICommitPageObject> LabelForDatabase => m_labelForDatabase;

        /// <summary>
        /// The returned list always begins with the apply-changes step and ends with the completed
        /// step; the static-data step name goes to the updater and to the inherited Steps list.
        /// </summary>
        public override List<string> InitializeSteps()
        {
            var initializedSteps = new List<string> { GuiStrings.SYNC_SC_DATABASE_APPLY_CHANGES_TO_DB };

            if (m_staticCheckedObjectsCollection)
            {
                m_staticDataUpdater.InitializeProgressStep(GuiStrings.SYNC_SC_DATABASE_APPLY_STATIC_CHANGES_TO_DB);
                Steps.Add(GuiStrings.SYNC_SC_DATABASE_APPLY_STATIC_CHANGES_TO_DB);
            }

            initializedSteps.Add(GuiStrings.SYNC_SC_DATABASE_COMPLETED);

            return initializedSteps;
        }        

        /// <summary>
        /// All of the work runs synchronously here, and the method returns false whenever it does
        /// not throw.
        /// </summary>
        public override bool StartWork()
        {
            ApplyLabelToDatabase();
            return false;
        }

        public override void CancelWork()
        {
            LogHelper.LogInformation("ApplyLabelToDatabaseExecutor - Commit canceled by user.");
        }

        private void ApplyLabelToDatabase()
        {
            try
            {
                // A step of 100 units lets the percentages from DbProgressChanged be passed
                // through unchanged.
                ProgressUpdate.StartStep(100);
                ILoadDatabaseSettingsInfo dbSettings;
                try
                {
                    m_applyChanges.ChangesApplied(DbProgressChanged);
                }
				catch (Exception ex)
                {
                    LogHelper.LogException("ChangesApplied failed with exception", ex);
                    throw new InvalidOperationException("Changes were not applied");
                }

				// Error text without an exception still counts as a failed apply and stops before
				// static data.
				if (!String.IsNullOrEmpty(m_applyChanges.SyncExecutionErrors))
                    throw new InvalidOperationException("Changes were not applied");

                var updateStaticData = m_applyChanges.PrepareTableForDataUpdate();
                if (updateStaticData)
                {
                    // Cancel is checked again between the two phases, so a cancel at this point
                    // leaves the table data untouched.
                    CancelSyncDatabase();
                    m_applyChanges.StaticDataChangesApplied(this, m_staticDataUpdater);
                }
                ProgressUpdate.StartStep(0);
                
                
                // CommittedOperation runs only for the shared database model.
                if (Dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.SharedDatabaseModel)
                    m_applyChanges.CommittedOperation();
                
                dbSettings = Dmi.LoadDatabaseSettingsInfo();
                PrepareForCommitDatabaseSettingsInfo(ActionType.Sync, dbSettings);
            }  finally
            {
                // Runs on success, failure and cancel alike.
                DeleteTemporaryFolder();
            }
        }

        /// <summary>
        /// Every progress report first checks for cancel, so a cancel aborts ChangesApplied at its
        /// next progress report.
        /// </summary>
        private void DbProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CancelSyncDatabase();
            ProgressUpdate.SetProgress(e.ProgressPercentage);
        }        

        /// <summary>
        /// Throws when IfCanceling() returns false and returns quietly otherwise.
        /// </summary>
        private void CancelSyncDatabase()
        {
            if (!IfCanceling())
            {
                throw new ArgumentException("Canceled by user");
            }
        }
    }
}
