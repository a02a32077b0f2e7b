using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Common interface for commiting changes from the database to the source control.
    /// </summary>
    internal interface ICommitChangesToSourceControl
    {
        /// <summary>
        /// Commits the changes from database to the source control by calling the operation of the active type
        /// of a source control tool (TFS).
        /// </summary>
        /// <param name="set">Object used to set the progress of the operation.</param>
        /// <param name="totalProgress">Total progress of steps</param>
        /// <returns>What changes are committed.</returns>
        ISourceControlResponse CommitChanges(ISetProgress2 set, int totalProgress);

        /// <summary>
        /// Reverts the committed actions.
        /// </summary>
        void Undo();
    }
}
