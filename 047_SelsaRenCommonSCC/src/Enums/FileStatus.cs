using System;

namespace SelsaRen.Common.SCC.Enums
{
    /// <summary>
    /// File status
    /// </summary>
    [Flags]
    public enum FileStatus
    {
        /// <summary>
        /// No status.
        /// </summary>
        None = 0x00000000,
        /// <summary>
        /// File is under source control.
        /// </summary>
        Controlled = 0x00000001,
        /// <summary>
        /// File is checked out.
        /// </summary>
        CheckedOut = 0x00000002,
        /// <summary>
        /// File is checked out by somebody else.
        /// </summary>
        OutOther = 0x00000004,
        /// <summary>
        /// File is checked out exclusively.
        /// </summary>
        OutExclusive = 0x00000008,
        /// <summary>
        /// File is checked out multiple times by different
        /// users or by the same user.
        /// </summary>
        OutMultiple = 0x00000010,
        /// <summary>
        /// File is checked in but it's out of date, so another version has been created after.
        /// </summary>
        OutOfDate = 0x00000020,
        /// <summary>
        /// File was deleted from source control.
        /// </summary>
        Deleted = 0x00000040,
        /// <summary>
        /// File is locked.
        /// </summary>
        Locked = 0x00000080,
        /// <summary>
        /// File has been merged with the source control version during get.
        /// </summary>
        Merged = 0x00000100,
        /// <summary>
        /// File is shared with other projects.
        /// </summary>
        Shared = 0x00000200,
        /// <summary>
        /// File is pinned (associated with particular version in the source control).
        /// </summary>
        Pinned = 0x00000400,
        /// <summary>
        /// File has been changed from the source control version.
        /// </summary>
        Modified = 0x00000800,
        /// <summary>
        /// Checked out by current user.
        /// </summary>
        OutByUser = 0x00001000,
        /// <summary>
        /// Nomerge checkout.
        /// </summary>
        NoMerge = 0x00002000
    }
}
