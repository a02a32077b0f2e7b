/*
 * Declares the state and operations shared by files and folders: name, repository path, parent,
 * current version, version history and labels, plus lock state, renaming and labelling. Lock state
 * is reported both as LockStatus flags and as the IsLocked and IsBusy booleans.
 */
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// Represents an source control object
    /// </summary>
    public interface ISourceControlItem : ISourceControlObjectState
    {
        void Invalidate();
        void Refresh(bool isSmartUpdate);
        ISourceControlResponse AddLabel(string labelName, ISourceControlVersion version, string comment);

        ISourceControlResponse Rename(string newName, string comment);

        SourceControlLockStatus GetLockStatus();
        SourceControlLockStatus GetLockStatus(bool needRefresh);

        /// <summary>
        /// Parent is typed as a folder, so items link upward only through folders.
        /// </summary>
        ISourceControlFolder Parent { get; }
        string Name { get; }
        string RepositoryPath { get; }
        ISourceControlVersion Version { get; }
        ISourceControlVersionList Versions { get; }
        ISourceControlLabelList Labels { get; }

        bool IsLocked { get; }
        bool IsBusy { get; }
        bool IsObsoleted { get; }
        string LockedBy { get; }
        SourceControlLockStatus LockStatus { get; }
    }
}
