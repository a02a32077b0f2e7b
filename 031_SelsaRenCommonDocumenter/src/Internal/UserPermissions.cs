/*
 * Collects GRANT and DENY flags per permission name for one documented object, with separate flags
 * for column-level and object-level grants and denies. It also caches a sort order derived from
 * that object.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Internal
{
    internal class UserPermissions
    {
        /// <summary>
        /// Maps a permission name to its combined state flags. A name that was never recorded reads
        /// as None.
        /// </summary>
        private readonly Dictionary<string, UserPermissionState> m_permissions = new Dictionary<string, UserPermissionState>();
        /// <summary>
        /// -1 marks the order as not yet computed.
        /// </summary>
        private int m_order = -1;

        public UserPermissions(object documentedObject)
        {
            DocumentedObject = documentedObject;
        }

        public object DocumentedObject { get; }

        internal int Order
        {
            get
            {
                if (m_order == -1)
                {
                    // Computed on first use. If the helper itself returns -1, it is computed again
                    // on each access.
                    m_order = PermissionOrderHelper.GetPermissionOrder(DocumentedObject);
                }
                return m_order;
            }
        }

        /// <summary>
        /// Flags accumulate with OR. For example, granting SELECT at object level and then denying
        /// it for a column gives Grant | ColumnDeny. State strings are compared case-sensitively,
        /// and anything other than "GRANT" or "DENY" is ignored without storing anything.
        /// </summary>
        public void AddPermission(string permission, string state, bool column)
        {
            UserPermissionState permissionState = GetPermission(permission);
            switch (state)
            {
                case "GRANT":
                    permissionState |= column ? UserPermissionState.ColumnGrant : UserPermissionState.Grant;
                    break;
                case "DENY":
                    permissionState |= column ? UserPermissionState.ColumnDeny : UserPermissionState.Deny;
                    break;
                default:
                    return;
            }
            m_permissions[permission] = permissionState;
        }

        public UserPermissionState GetPermission(string permission)
        {
            if (!m_permissions.TryGetValue(permission, out UserPermissionState permissionState))
            {
                return UserPermissionState.None;
            }
            return permissionState;
        }
    }
}
