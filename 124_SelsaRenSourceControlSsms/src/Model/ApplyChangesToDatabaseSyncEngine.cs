/*
 * Wraps an IApplyChangesBase so that it can be used as an IApplyChangesToDatabase. The sync script
 * and the list of commit-page changes are fixed at construction, and each operation forwards to
 * the wrapped object together with whichever of them it needs. The class keeps no other state, and
 * its two properties read through to the wrapped object on every access.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.StaticData;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.Model
{
    // This class is a wrapper of sync engine for synchronization
    internal class ApplyChangesToDatabaseSyncEngine: IApplyChangesToDatabase
    {
        private readonly string m_syncScript;
        private readonly IApplyChangesBase m_applyChanges;

        /// <summary>
        /// Used both to prepare static-data tables before the update and to record the objects as
        /// committed afterwards, so the same list covers both steps.
        /// </summary>
        private readonly IList<ICommitPageObject> m_changesForDatabase;

        public ApplyChangesToDatabaseSyncEngine(string syncScript, IApplyChangesBase applyChanges, IList<ICommitPageObject> changesForDatabase)
        {
            m_syncScript = syncScript;
            m_applyChanges = applyChanges;
            m_changesForDatabase = changesForDatabase;
        }

        #region Properties

        public string SyncExecutionErrors
        {
            get { return m_applyChanges.SyncExecutionErrors; }
        }

        public IDatabaseMappingInfo Dmi
        {
            get { return m_applyChanges.Dmi; }
        }

        #endregion


        public void ChangesApplied(ProgressChangedEventHandler databaseChangedEventHandler)
        {
            // The whole stored script goes to the wrapped object in one call, and progress is
            // reported through the given handler.
            m_applyChanges.ExecuteFullScript(m_syncScript, databaseChangedEventHandler);
        }

        public bool PrepareTableForDataUpdate()
        {
            return m_applyChanges.PrepareTablesWithStaticDataForUpdate(m_changesForDatabase);
        }

        /// <summary>
        /// Returns true only when UpdateStaticData finishes. Every exception is logged and then
        /// rethrown, so this method never returns false. A StaticDataException is caught first so
        /// that it gets its own log message before the general catch.
        /// </summary>
        public bool StaticDataChangesApplied(ISetProgress2 setProgress, IStaticDataUpdater staticDataUpdater)
        {
            try
            {
                m_applyChanges.UpdateStaticData(staticDataUpdater, setProgress);
                return true;
            }
            // if it is a static data exception, rethrow it
            catch (StaticDataException staticDataException)
            {
                LogHelper.LogException("Static data failed with exception", staticDataException);
                throw;
            }
            catch (System.Exception exception)
            {
                LogHelper.LogException("StaticDataChangesApplied failed with exception", exception);
                throw;
            }
        }

        public void CommittedOperation()
        {
            m_applyChanges.CommitObjects(m_changesForDatabase);
        }


    }
}
