using SelsaRen.SourceControl.StaticData;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using System.Collections.Generic;
using System.ComponentModel;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Interface with the base definition for applying changes from the source control to the database.
    /// </summary>
    internal interface IApplyChangesBase
    {
        /// <summary>
        /// Mapping between the target database and its versioned folder.
        /// </summary>
        IDatabaseMappingInfo Dmi { get; }
        /// <summary>
        /// Errors collected while running the sync script, returned as a single string.
        /// </summary>
        string SyncExecutionErrors { get; }
        /// <summary>
        /// Execute change script (for all objects) on database.
        /// </summary>
        /// <param name="syncScript">Sync script to execute.</param>
        /// <param name="setProgress">Database progress changed action.</param>
        void ExecuteFullScript(string syncScript, ProgressChangedEventHandler setProgress);

        /// <summary>
        /// Progress is reported through ISetProgress2, which also exposes cancellation.
        /// </summary>
        void UpdateStaticData(IStaticDataUpdater staticDataUpdater, ISetProgress2 setProgress);

        void CommitObjects(IList<ICommitPageObject> changesForDatabase);

        /// <summary>
        /// Returns false when the tables cannot be prepared, so static data update should not
        /// proceed.
        /// </summary>
        bool PrepareTablesWithStaticDataForUpdate(IList<ICommitPageObject> changesForDatabase);
    }
}
