namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Information on snapshot.
    /// </summary>
    public interface ISnapshotInfo
    {
        /// <summary>
        /// Values are strings, so DateCreated is shown as given rather than parsed.
        /// </summary>
        string ServerName { get; }

        string DatabaseName { get; }

        /// <summary>
        /// Snapshot's date created.
        /// </summary>
        string DateCreated { get; }
    }
}
