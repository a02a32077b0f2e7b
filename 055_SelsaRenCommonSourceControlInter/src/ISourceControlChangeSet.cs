/*
 * Declares commit staging: AddChangeForCommit records one file change by type, with a second
 * overload that also takes a source path, and CommitChanges commits under a repository path within
 * a timeout defaulting to ten seconds.
 */
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// Implementation of change sets functionality
    /// </summary>
    public interface ISourceControlChangeSet
    {
        ISourceControlResponse CommitChanges(string repositoryPath, string comment, bool commitRemotely = false, int timeoutSeconds = 10);

        ISourceControlResponse AddChangeForCommit(string targetFilePath, CommitChangeType changeType, string resolutionType = null);
        ISourceControlResponse AddChangeForCommit(string sourceFilePath, string targetFilePath, CommitChangeType changeType, string resolutionType = null);

        void RevertChanges(bool offline = true);
    }
}
