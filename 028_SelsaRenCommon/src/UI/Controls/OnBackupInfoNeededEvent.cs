using SelsaRen.Common.Db;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Delegates to the event that is raised each time when it is necessary to transform back up into "backuped" database object.
    /// </summary>
    public delegate void OnBackupInfoNeededEvent( string[] backupFiles, out IBackupInfo info );
}
