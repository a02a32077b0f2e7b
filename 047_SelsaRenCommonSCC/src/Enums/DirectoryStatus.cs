using System;

namespace SelsaRen.Common.SCC.Enums
{
    /// <summary>
    /// Directory and its enlistment status
    /// </summary>
    [Flags]
    public enum DirectoryStatus
    {
        /// <summary>
        /// Directory without the status.
        /// </summary>
        None = 0x00,
        /// <summary>
        /// Directory is under source control.
        /// </summary>
        Controlled = 0x01,
        /// <summary>
        /// Directory is only an empty project.
        /// </summary>
        EmptyProject = 0x02
    }
}
