using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal
{
    /// <summary>
    /// Check permissions for some object.
    /// </summary>
    internal class PermissionsChecker
    {
        /// <summary>
        /// Permission that is checked.
        /// </summary>
        private readonly string m_permission;

        /// <summary>
        /// This class checks one permission. It remembers these permissions.
        /// </summary>
        /// <param name="permission">Permissions (Select, execute, etc.)</param>
        public PermissionsChecker(string permission)
        {
            this.m_permission = permission;
        }

        /// <summary>
        /// Gets image if permission is in this state:
        /// checked, unchecked, denied (in fact, used not only for permissions)
        /// </summary>
        /// <param name="context">Object that can be represented as online, offline, scripting object</param>
        /// <param name="obj">Permissions of the object</param>
        /// <returns>Image type</returns>
        internal ImageType GetPermissionImageType(IDatabaseContext<IDatabaseDatasource> context, UserPermissions obj)
        {
            // The state is a set of flags, so object-level and column-level grant or deny arrive
            // together as one combined value.
            switch (obj.GetPermission(m_permission))
            {
                case UserPermissionState.Grant:
                    return ImageType.CheckboxChecked;
                case UserPermissionState.Deny:
                    return ImageType.CheckboxDenied;

                case UserPermissionState.ColumnGrant:
                    return ImageType.CrossColumnEmptyGrant;
                case UserPermissionState.ColumnDeny:
                    return ImageType.CrossColumnEmptyDeny;
                // Combinations not listed below, such as Grant with Deny or three flags at once,
                // fall to the unchecked icon in the same way as no permission.
                case UserPermissionState.ColumnDeny | UserPermissionState.ColumnGrant:
                    return ImageType.CrossColumnEmptyGrantDeny;
                // An object-level grant combined with a column-level deny shows the column deny
                // icon, and the opposite pairing shows the column grant icon.
                case UserPermissionState.Grant | UserPermissionState.ColumnDeny:
                    return ImageType.CrossColumnDeny;
                case UserPermissionState.Deny | UserPermissionState.ColumnGrant:
                    return ImageType.CrossColumnGrant;
                default:
                    return ImageType.CheckboxUnchecked;
            }
        }
    }
}
