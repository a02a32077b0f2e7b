using System;

namespace SelsaRen.Common.Documenter.Internal
{
    /// <summary>
    /// Permissions state for users and roles
    /// </summary>
    [Flags]
    internal enum UserPermissionState
    {
        /// <summary>
        ///     No permission.
        /// </summary>
        None = 0,

        /// <summary>
        ///     Has own grant (except column level)
        /// </summary>
        Grant = 1 << 0,

        /// <summary>
        ///     Has own deny (except column level)
        /// </summary>
        Deny = 1 << 1,

        /// <summary>
        ///     Has own grant column level
        /// </summary>
        ColumnGrant = 1 << 2,

        /// <summary>
        ///     Has own deny column level
        /// </summary>
        ColumnDeny = 1 << 3
    }
}
