/*
 * Adapts an IApplyChangesBase to IApplyChangesToDatabase by binding it to one synchronization
 * script and one change list, both given at construction. Each member forwards to the matching
 * base call with those stored values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.StaticData;
using SelsaRen.SourceControlInterfacesNativeWrapper;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    ///  Use to apply a diffs or to Sync with a button 
    /// </summary>
    internal class ApplyChangesToDatabaseDiffEngine : IApplyChangesToDatabase
    {
        private readonly string m_syncScript;
        private readonly IApplyChangesBase m_applyChanges;
        private readonly IList<ICommitPageObject> m_changesForDatabase;

        public ApplyChangesToDatabaseDiffEngine(string syncScript, IApplyChangesBase applyChanges, IList<ICommitPageObject> changesForDatabase)
        {
            m_syncScript = syncScript;
            m_applyChanges = applyChanges;
            m_changesForDatabase = changesForDatabase;
        }

        public string SyncExecutionErrors => m_applyChanges.SyncExecutionErrors;

        public IDatabaseMappingInfo Dmi => m_applyChanges.Dmi;

        public void ChangesApplied(ProgressChangedEventHandler databaseChangedEventHandler)
        {
            // Runs the stored script; any errors are read afterwards through SyncExecutionErrors.
            m_applyChanges.ExecuteFullScript(m_syncScript, databaseChangedEventHandler);
        }

        public bool PrepareTableForDataUpdate()
        {
            return m_applyChanges.PrepareTablesWithStaticDataForUpdate(m_changesForDatabase);
        }

        public bool StaticDataChangesApplied(ISetProgress2 setProgress, IStaticDataUpdater staticDataUpdater)
        {
            try
            {
                m_applyChanges.UpdateStaticData(staticDataUpdater, setProgress);
                return true;
            }
            catch (StaticDataException exc)
            {
                LogHelper.LogException("Updating static data: ", exc);
                throw;
            }
            catch (Exception exc)
            {
                LogHelper.LogException("StaticDataChangesApplied: ", exc);
                throw;
            }
        }

        public void CommittedOperation()
        {
            // The base commits only the objects that are not static data, and skips those of type
            // None.
            m_applyChanges.CommitObjects(m_changesForDatabase);
        }
    }
}
