/*
 * Declares per-file operations on top of ISourceControlItem: check-out with an optional lock,
 * check-in, undo of a check-out, retrieval of latest, labelled or versioned content into a local
 * path, and deletion. Each call returns an ISourceControlResponse that carries success, warning
 * and error entries.
 */
using SelsaRen.Common.SourceControl.Interfaces.Actions;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// Represents abstract declaration of source control file object
    /// </summary>
    public interface ISourceControlFile : ISourceControlItem
    {
        ISourceControlResponse CheckOut(bool setLock, string comment, bool overwrite);
        ISourceControlResponse Get(bool overwrite);

        ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action);

        ISourceControlResponse CheckIn(bool keepLock, string comment);

        ISourceControlResponse GetByLabel(string labelName, string localPath, bool overwrite);
        ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool overwrite);
        ISourceControlResponse GetLatestVersion(string localPath, bool overwrite);

        ISourceControlResponse Delete(string comment);

        string LocalPath { get; }

        string LockComment { get; }
    }
}
