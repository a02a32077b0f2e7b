using SelsaRen.SourceControl.StaticData;
using SelsaRen.SourceControlTool.ObjectModels;
using System.ComponentModel;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Interface for applying the changes to the database from the source control.
    /// </summary>
    internal interface IApplyChangesToDatabase
    {
        /// <summary>
        /// Collected execution errors from the last apply, as a single string.
        /// </summary>
        string SyncExecutionErrors { get; }
        IDatabaseMappingInfo Dmi { get; }
        /// <summary>
        /// Apply changes for all changed objects in source control for active database.
        /// </summary>
        /// <param name="databaseProgressChangedAction">Database progress changed action.</param>
        void ChangesApplied(ProgressChangedEventHandler databaseProgressChangedAction);
        /// <summary>
        /// Prepares objects with static data. Currently it waits until the user finishes reviewing
        /// the script.
        /// </summary>
        bool PrepareTableForDataUpdate();

        /// <summary>
        /// Returns whether the static data changes were applied.
        /// </summary>
        bool StaticDataChangesApplied(ISetProgress2 setProgress, IStaticDataUpdater staticDataUpdater);

        /// <summary>
        /// Marks the applied changes as committed once the apply succeeds.
        /// </summary>
        void CommittedOperation();
    }
}
