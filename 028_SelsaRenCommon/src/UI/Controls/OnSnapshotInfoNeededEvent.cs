namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Delegates to the event that is raised each time when it is necessary to create snapshot information.
    /// </summary>
    public delegate void OnSnapshotInfoNeededEvent( string snapshot, out ISnapshotInfo info );
}
